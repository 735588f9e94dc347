/*
 * Starts the reader as a single instance. It shows a splash window built in code, then runs App
 * until it exits, and releases the single-instance hold afterwards.
 */
using System;
using System.Windows;
using Microsoft.Shell;

namespace IBookReader
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // A later start returns here without showing anything.
            if (!SingleInstance<App>.InitializeAsFirstInstance("IBookReader"))
                return;
            // Shown before App exists, so the splash never becomes Application.Current.MainWindow.
            SplashDemo.Splasher.Splash = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Width = 360,
                Height = 200,
                Content = new System.Windows.Controls.TextBlock
                {
                    Text = "IBookReader 正在启动…",
                    FontSize = 20,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                }
            };
            SplashDemo.Splasher.ShowSplash();
            App app = new App();
            app.InitializeComponent();
            app.Run();
            // Runs only after app.Run returns, when the application has shut down.
            SingleInstance<App>.Cleanup();
        }
    }
}
