// Stand-in for the Microsoft.Shell single-instance library (not served by any registry): the
// first launch runs; a later launch hands its arguments to the first one's App over a named pipe
// and ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace Microsoft.Shell
{
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static string pipeName;

        /// <summary>
        /// True for the first launch, which then listens for later ones; a later launch sends its
        /// arguments to the first and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            pipeName = uniqueName + Environment.UserName;
            bool firstInstance;
            singleInstanceMutex = new Mutex(true, pipeName, out firstInstance);
            if (firstInstance)
            {
                new Thread(Listen) { IsBackground = true }.Start();
                return true;
            }
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
            {
                client.Connect(3000);
                using (StreamWriter writer = new StreamWriter(client))
                    writer.Write(string.Join("\n", Environment.GetCommandLineArgs()));
            }
            return false;
        }

        public static void Cleanup()
        {
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }

        private static void Listen()
        {
            while (true)
            {
                using (NamedPipeServerStream server = new NamedPipeServerStream(pipeName, PipeDirection.In))
                {
                    server.WaitForConnection();
                    string[] args = new StreamReader(server).ReadToEnd().Split('\n');
                    Application app = Application.Current;
                    if (app != null)
                        app.Dispatcher.BeginInvoke(new Action(() => ((TApplication)app).SignalExternalCommandLineArgs(args)));
                }
            }
        }
    }
}
