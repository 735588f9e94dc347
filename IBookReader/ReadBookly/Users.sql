-- The usage database's table, written by ReadBookly.Users.IntoUsers.
CREATE TABLE Users (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    HostName NVARCHAR(255) NOT NULL,
    Version NVARCHAR(50) NOT NULL,
    OS NVARCHAR(50) NOT NULL,
    LoginTime DATETIME NOT NULL
);
