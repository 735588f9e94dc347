/*
 * Lists the books saved in sett.Books as buttons, rebuilding the list each time the shelf is
 * loaded. A click on a button hands the book's full path to the main window's OpenBook, and the
 * image goes back to the home panel.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IBookReader
{
    /// <summary>
    /// The shelf: the books that OpenFile put there, each opened by a click.
    /// </summary>
    public partial class Bookshelfs : UserControl
    {
        /// <summary>
        /// Set when the control is created, so the application's main window must already be a
        /// NewsInfo by then.
        /// </summary>
        private NewsInfo f = (NewsInfo)Application.Current.MainWindow;

        public Bookshelfs()
        {
            InitializeComponent();
            Loaded += Bookshelfs_Loaded;
        }

        private void Bookshelfs_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A shelf picture that can't be opened is ignored, and the shelf keeps its
                // previous background.
                f.RefreshBookSytle();
            }
            catch
            {
            }
            // Loaded can fire each time the shelf is shown again, so the buttons are cleared first
            // to avoid duplicates.
            books.Children.Clear();
            foreach (string book in FenleFen.MainWindow.sett.Books)
            {
                // The button shows the bare file name, while Tag holds the full path that
                // Book_Click passes on.
                Button item = new Button { Content = Path.GetFileNameWithoutExtension(book), Tag = book, ToolTip = book, Width = 120, Height = 160, Margin = new Thickness(10) };
                item.Click += Book_Click;
                books.Children.Add(item);
            }
        }

        private void Book_Click(object sender, RoutedEventArgs e)
        {
            f.OpenBook((string)((Button)sender).Tag);
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            f.ShowHome();
        }
    }
}
