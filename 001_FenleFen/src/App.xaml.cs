using System.Windows;

namespace FenleFen
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shows the message only when the exception wraps an inner one, then marks it handled and
        /// closes the main window.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
            {
                if (e.Exception.InnerException != null)
                    MessageBox.Show(e.Exception.Message);
                e.Handled = true;
                this.MainWindow.Close();
            }
            }
    }
