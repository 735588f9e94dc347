/*
 * Shows and toggles three options: keeping the window on top, sound, and which of the main
 * window's two page views is used. Each click takes effect at once.
 */
using System.Windows;
using System.Windows.Controls;

namespace IBookReader.UserControls
{
    /// <summary>
    /// General.xaml 的交互逻辑
    /// </summary>
    public partial class General : UserControl
    {
        private NewsInfo f = (NewsInfo)Application.Current.MainWindow;

        public General()
        {
            InitializeComponent();
            check_topmost.IsChecked = SysSet.Istopmost;
            check_sound.IsChecked = FenleFen.MainWindow.sett.PlaySound;
            // Read from the main window as it is now, so the box matches the view in use.
            check_angel.IsChecked = f.IsAngel;
        }

        private void check_topmost_Click(object sender, RoutedEventArgs e)
        {
            SysSet.Istopmost = check_topmost.IsChecked == true;
        }

        private void check_sound_Click(object sender, RoutedEventArgs e)
        {
            FenleFen.MainWindow.sett.PlaySound = check_sound.IsChecked == true;
        }

        /// <summary>
        /// Switching the page-turn view keeps the current page.
        /// </summary>
        private void check_angel_Click(object sender, RoutedEventArgs e)
        {
            // The page is read before IsAngel changes, because CurrentPage reads a different view
            // for each value; for example, RightPage 7 in RadBook1 reopens as page index 7 in the
            // plain view.
            int page = f.CurrentPage();
            f.IsAngel = check_angel.IsChecked == true;
            f.GoPage(page);
        }
    }
}
