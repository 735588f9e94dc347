using System;
using System.ComponentModel;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenleFen;
using IBookReader.Helpers;

namespace IBookReader
{
    /// <summary>
    /// The main window: the wallpaper, the home panel (topPanel) and the reading view (readingView).
    /// </summary>
    public partial class NewsInfo : Window
    {
        /// <summary>
        /// The page shown in the plain page view, counted from 0.
        /// </summary>
        public static int PageIndex;
        /// <summary>
        /// True while the book is shown in RadBook1 rather than in the plain page view.
        /// </summary>
        public bool IsAngel;
        public ReadBookly.PageContext PageContext = new ReadBookly.PageContext();
        public BackgroundWorker NewWindowThread = new BackgroundWorker();
        private bool reading;

        public NewsInfo()
        {
            InitializeComponent();
            set_backg.Children.Remove(readingView);
            // A saved picture that is gone no longer opens; the window starts without it.
            try
            {
                set_backg.Background = PictureBrush(MainWindow.sett.background);
            }
            catch
            {
            }
            try
            {
                RefreshPageSytle();
            }
            catch
            {
            }
            NewWindowThread.DoWork += (sender, e) => PageContext.Load(MainWindow.sett.FileName);
            NewWindowThread.RunWorkerCompleted += NewWindowThread_RunWorkerCompleted;
        }

        private static ImageBrush PictureBrush(string picture)
        {
            return new ImageBrush(new BitmapImage(new Uri(picture, UriKind.Absolute)));
        }

        private void NewWindowThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("图书打开出错:" + e.Error.Message);
                return;
            }
            RadBook1.DataContext = PageContext.BookContent;
            GoPage(0);
            transitionPresenter.Transition = Resources["TS"] as PixelLab.Wpf.Transitions.RotateTransition;
            transitionPresenter.Content = readingView;
        }

        public void OpenFile()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "文本文件(*.txt)|*.txt";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                OpenBook(dialog.FileName);
            dialog.Dispose();
        }

        /// <summary>
        /// Puts the book on the shelf and loads it; Bookshelfs opens its books through this too.
        /// </summary>
        public void OpenBook(string fileName)
        {
            if (NewWindowThread.IsBusy)
                return;
            MainWindow.sett.FileName = fileName;
            if (!MainWindow.sett.Books.Contains(fileName))
                MainWindow.sett.Books.Add(fileName);
            NewWindowThread.RunWorkerAsync();
        }

        public void CloseBn()
        {
            topPanel.Writeset();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Shows page index (from 0) in the view in use; an index outside the book changes nothing.
        /// </summary>
        public void GoPage(int index)
        {
            if (PageContext.BookContent == null || index < 0 || index >= PageContext.BookContent.Count)
                return;
            pageView.Visibility = IsAngel ? Visibility.Collapsed : Visibility.Visible;
            RadBook1.Visibility = IsAngel ? Visibility.Visible : Visibility.Collapsed;
            PageIndex = index;
            pageText.Text = PageContext.BookContent[index].content;
            if (IsAngel)
                RadBook1.GoPage(index);
        }

        public int CurrentPage()
        {
            return IsAngel ? RadBook1.RightPage() : PageIndex;
        }

        /// <summary>
        /// Turns the page in the reading view: down to the next, up to the one before. RadBook1
        /// calls it too, and the event then bubbles up here: it is marked handled.
        /// </summary>
        public void Window_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (transitionPresenter.Content != readingView)
                return;
            e.Handled = true;
            if (IsAngel && e.Delta < 0)
                RadBook1.NextPage();
            else if (IsAngel)
                RadBook1.GoPage(RadBook1.RightPage() - 2);
            else
                GoPage(e.Delta < 0 ? PageIndex + 1 : PageIndex - 1);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies sett.PageBg and the font of FontSet to both page views; a picture that can't be
        /// opened throws to the caller.
        /// </summary>
        public void RefreshPageSytle()
        {
            pageBorder.Background = RadBook1.bookBorder.Background = PictureBrush(MainWindow.sett.PageBg);
            pageText.FontFamily = RadBook1.FontFamily = new FontFamily(MainWindow.sett.FontFamily);
            pageText.FontSize = RadBook1.FontSize = MainWindow.sett.FontSize;
            pageText.Foreground = RadBook1.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(MainWindow.sett.FontColor));
        }

        /// <summary>
        /// Applies sett.BookBg to the shelf; a picture that can't be opened throws to the caller.
        /// </summary>
        public void RefreshBookSytle()
        {
            ImageBrush shelf = PictureBrush(MainWindow.sett.BookBg);
            if (Main.bookshelfs != null)
                Main.bookshelfs.Background = shelf;
        }

        private void ReadPage(int index)
        {
            GoPage(index);
            SpeechHelper.synth.SpeakAsync(PageContext.BookContent[index].content);
        }

        /// <summary>
        /// Turns to the next page and reads it, until the book ends or reading is stopped.
        /// </summary>
        public void synth_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {
            if (!reading || e.Cancelled)
                return;
            if (CurrentPage() + 1 >= PageContext.BookContent.Count)
            {
                reading = false;
                return;
            }
            ReadPage(CurrentPage() + 1);
        }

        /// <summary>
        /// Back to the home panel, from the reading view or the shelf.
        /// </summary>
        public void ShowHome()
        {
            transitionPresenter.Transition = Resources["DS"] as PixelLab.Wpf.Transitions.DoorTransition;
            transitionPresenter.Content = topPanel;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowHome();
        }

        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            new GoPage { Owner = this }.Show();
        }

        private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            new StringSearch { Owner = this }.Show();
        }

        // Starts reading aloud from the current page, or stops it.
        private void Image_MouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
        {
            if (reading)
            {
                reading = false;
                SpeechHelper.synth.SpeakAsyncCancelAll();
                return;
            }
            if (PageContext.BookContent == null || PageContext.BookContent.Count == 0)
                return;
            try
            {
                SpeechHelper.synth.Volume = MainWindow.sett.Volume;
                SpeechHelper.synth.Rate = MainWindow.sett.Rate;
                if (MainWindow.sett.Voice != "")
                    SpeechHelper.synth.SelectVoice(MainWindow.sett.Voice);
                SpeechHelper.synth.SetOutputToDefaultAudioDevice();
            }
            catch
            {
                MessageBox.Show("当前设备无法进行语音朗读");
                return;
            }
            SpeechHelper.synth.SpeakCompleted -= synth_SpeakCompleted;
            SpeechHelper.synth.SpeakCompleted += synth_SpeakCompleted;
            reading = true;
            ReadPage(CurrentPage());
        }
    }
}
