using System;
using System.Data.SqlClient;

namespace ReadBookly
{
    /// <summary>
    /// The usage record: one row in the Users table (Users.sql) for each start.
    /// </summary>
    public static class Users
    {
        public static void IntoUsers(string host, string version, string os)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Properties.Settings.Default.UsersConnection))
                using (SqlCommand command = new SqlCommand(
                    "INSERT INTO Users (HostName, Version, OS, LoginTime) VALUES (@HostName, @Version, @OS, @LoginTime)", connection))
                {
                    command.Parameters.AddWithValue("@HostName", host);
                    command.Parameters.AddWithValue("@Version", version);
                    command.Parameters.AddWithValue("@OS", os);
                    command.Parameters.AddWithValue("@LoginTime", DateTime.Now);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (SqlException)
            {
                // A database that can't be reached is ignored, so the update check after it still runs.
            }
        }
    }
}
