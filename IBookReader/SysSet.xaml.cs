/*
 * Settings window that shows one panel at a time in transitionPresenter. Each selection handler
 * builds its panel on first use and keeps it in a field, so returning to a panel shows the same
 * instance with the state it had. The general panel is built in the constructor, so it is
 * displayed first. When the window closes, the static Istopmost flag is copied onto the main
 * window's Topmost.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using IBookReader.UserControls;

namespace IBookReader
{
    /// <summary>
    /// Interaction logic for SysSet.xaml
    /// </summary>
    public partial class SysSet : Window
    {
        private General general;
        private FontSet fontSet;
        private Feedback feedback;
        private VoiceSet voiceSet;
        private Summary summary;
        private Wallpaper wallpaper;
        private WeatherSet weatherSet;
        /// <summary>
        /// Static, so it is shared by all SysSet windows and is read only when one of them closes.
        /// </summary>
        public static bool Istopmost;
        public SysSet()
        {
            this.InitializeComponent();
            if (this.general == null)
            {
                this.general = new General();
            }
            this.transitionPresenter.Content = this.general;
        }

        private void toggle2(object sender, RoutedEventArgs e)
        {
            if (this.fontSet == null)
            {
                this.fontSet = new FontSet();
            }
            this.transitionPresenter.Content = this.fontSet;
        }

        /// <summary>
        /// No null check is needed because the constructor always creates general.
        /// </summary>
        private void toggle1(object sender, RoutedEventArgs e)
        {
            this.transitionPresenter.Content = this.general;
        }

        private void toggle4(object sender, RoutedEventArgs e)
        {
            if (this.feedback == null)
            {
                this.feedback = new Feedback();
            }
            this.transitionPresenter.Content = this.feedback;
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            if (this.summary == null)
            {
                this.summary = new Summary();
            }
            this.transitionPresenter.Content = this.summary;

        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            if (this.wallpaper == null)
            {
                this.wallpaper = new Wallpaper();
            }
            this.transitionPresenter.Content = this.wallpaper;
        }


        private void toggle3(object sender, RoutedEventArgs e)
        {
            if (this.voiceSet == null)
            {
                this.voiceSet = new VoiceSet();
            }
            this.transitionPresenter.Content = this.voiceSet;
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        private void closeToggle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Lets the user move the window with the mouse. WPF's DragMove throws
        /// InvalidOperationException when the left button is not pressed, and the empty catch
        /// discards that exception and any other.
        /// </summary>
        private void Grid_MouseLeftButtonDowan(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch
            {
            }
        }
        private void radioButton3_Checked(object sender, RoutedEventArgs e)
        {
            if (this.weatherSet == null)
            {
                this.weatherSet = new WeatherSet();
            }
            this.transitionPresenter.Content = this.weatherSet;
        }

        /// <summary>
        /// 关闭时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Both branches expect the main window to be a NewsInfo; with any other main window
            // the cast yields null.
            if (Istopmost)
            {
                NewsInfo n = Application.Current.MainWindow as NewsInfo;
                n.Topmost = true;
            }
            else
            {
                NewsInfo n = Application.Current.MainWindow as NewsInfo;
                n.Topmost = false;
            }
        }
    }
}
