/*
 * Startup class that loads MainWindow.xaml and implements the single-instance callback, which
 * accepts a later instance's arguments without reading them. It also stops unhandled UI-thread
 * exceptions from ending the process.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Shell;

namespace IBookReader
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        public App()
        {
            StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            // handle command line arguments of second instance
            return true;
        }
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
            {
                // Only exceptions that wrap an inner one show a message, and it is the outer
                // message. Every exception is marked handled, then the main window closes.
                if (e.Exception.InnerException != null)
                    MessageBox.Show(e.Exception.Message);
                e.Handled = true;
                this.MainWindow.Close();
            }
    }
}
