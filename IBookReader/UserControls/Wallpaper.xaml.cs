/*
 * Appearance panel for choosing backgrounds for the reading page, the book view and the window.
 * Each choice is stored as an image address or local file path in the shared
 * FenleFen.MainWindow.sett and then applied through f. The page and book choices call
 * RefreshPageSytle or RefreshBookSytle after the setting is written. The window background is set
 * by building an ImageBrush on f.set_backg directly. Presets come from combo indexes mapped to
 * fixed addresses, and custom pictures come from a WinForms file dialog limited to common image
 * extensions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace IBookReader.UserControls
{
    /// <summary>
    /// Wallpaper.xaml 的交互逻辑
    /// </summary>
    public partial class Wallpaper : UserControl
    {
        /// <summary>
        /// Main window cast to NewsInfo when the control is constructed; every handler reaches the
        /// refresh methods and set_backg through it.
        /// </summary>
        private NewsInfo f = (NewsInfo)Application.Current.MainWindow;
        public Wallpaper()
        {
            InitializeComponent();
        }

        private void comb_pagebg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only indexes 0 to 3 map to a preset; any other index, such as -1 when nothing is
                // selected, keeps the current PageBg but still refreshes.
                switch (comb_pagebg.SelectedIndex)
                {
                    case 0:
                        FenleFen.MainWindow.sett.PageBg = "http://www.bookreader.example/htc/Readbg0.jpg";
                        break;
                    case 1:
                        FenleFen.MainWindow.sett.PageBg = "http://www.bookreader.example/htc/Readbg1.jpg";
                        break;
                    case 2:
                        FenleFen.MainWindow.sett.PageBg = "http://www.bookreader.example/htc/Readbg4.jpg";
                        break;
                    case 3:
                        FenleFen.MainWindow.sett.PageBg = "http://www.bookreader.example/htc/Readbg6.jpg";
                        break;
                }
                // The refresh reads the just-written PageBg; any exception from it is swallowed,
                // so a failed refresh shows no message.
                f.RefreshPageSytle();

            }
            catch
            {

            }
        }

        private void comb_bookbg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only indexes 0 and 1 are mapped; other indexes keep the current BookBg before
                // the refresh.
                switch (comb_bookbg.SelectedIndex)
                {
                    case 0:
                        FenleFen.MainWindow.sett.BookBg = "http://www.bookreader.example/htc/Imgb1.jpg";
                        break;
                    case 1:
                        FenleFen.MainWindow.sett.BookBg = "http://www.bookreader.example/htc/Imgb2.jpg";
                        break;
                }
                f.RefreshBookSytle();
            }
            catch
            {
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // Text before the bar is the label shown, after it the semicolon-separated patterns;
            // FilterIndex is 1-based, so 1 picks this single entry.
            dialog.Filter = "图片(*.JPG,*.gif,*.BMP,*.JPEG,*.PNG)|*.JPG;*.gif;*.BMP;*.JPEG;*.PNG";

            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                try
                {
                    // The brush is built before the path is saved, so a file that fails to load
                    // throws here and sett.background keeps its previous value.
                    f.set_backg.Background = new ImageBrush(new BitmapImage(new Uri(dialog.FileName, UriKind.Absolute)));
                    FenleFen.MainWindow.sett.background = dialog.FileName;
                }
                catch
                {
                    System.Windows.MessageBox.Show("图片打开出错");
                }
            }
            dialog.Dispose();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Resets the window background to the preset image and rebuilds the brush from the
            // stored address, so the setting and the display match.
            FenleFen.MainWindow.sett.background = "http://www.bookreader.example/htc/ImgMK.jpg";
            f.set_backg.Background = new ImageBrush(new BitmapImage(new Uri(FenleFen.MainWindow.sett.background, UriKind.Absolute)));


        }

        private void btn_opsele_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "图片(*.JPG,*.gif,*.BMP,*.JPEG,*.PNG)|*.JPG;*.gif;*.BMP;*.JPEG;*.PNG";

            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                
                try
                {
                    // The path is saved before refreshing, so if the refresh throws, the catch
                    // replaces it with the default image and refreshes again.
                    FenleFen.MainWindow.sett.PageBg = dialog.FileName;
                    f.RefreshPageSytle();
                    
                }
                catch
                {

                    FenleFen.MainWindow.sett.PageBg = "http://www.bookreader.example/htc/Statback.png";
                    f.RefreshPageSytle();
                    System.Windows.MessageBox.Show("图片打开出错,设置为默认");
                }
            }
            dialog.Dispose();
        }

        private void btn_opsele_back_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "图片(*.JPG,*.gif,*.BMP,*.JPEG,*.PNG)|*.JPG;*.gif;*.BMP;*.JPEG;*.PNG";

            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                try
                {
                    // Same order as the page picker: save the path first, then refresh so the book
                    // view reads it.
                    FenleFen.MainWindow.sett.BookBg = dialog.FileName;
                    f.RefreshBookSytle();
                }
                catch
                {
                    // The rejected picture gives way to the default, as the message says.
                    FenleFen.MainWindow.sett.BookBg = "http://www.bookreader.example/htc/Imgb1.jpg";
                    f.RefreshBookSytle();
                    System.Windows.MessageBox.Show("图片打开出错,设置为默认");
                }
            }
            dialog.Dispose();
        }
    }
}
