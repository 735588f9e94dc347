/*
 * Wraps a page-turning book control so callers can move forward, jump to a page and read the
 * right-hand page index. It also passes mouse-wheel input on to the main window, and plays a
 * page-turn sound on each page change when the settings allow it.
 */
using Telerik.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;

namespace IBookReader {
    public partial class RadBook : UserControl {
        /// <summary>
        /// Created on the first page change with sound turned on, then reused, so the sound file is
        /// opened only once.
        /// </summary>
        private MediaPlayer player;

        #region Constructors
        public RadBook() => InitializeComponent();

        public void NextPage() => book.NextPage();
        public void GoPage(int page) {
            try {
                // Any exception from setting the index is discarded.
                book.RightPageIndex = page;
            } catch { }
        }
        public int RightPage() => book.RightPageIndex;
        public void Re() {

        }
        #endregion

        #region Methods
        private void UserControl_MouseWheel(object sender, MouseWheelEventArgs e) {
            NewsInfo ibook = (NewsInfo)Application.Current.MainWindow;
            ibook.Window_MouseWheel(sender, e);
        }
        private void Book_PageChanged(object sender, RadRoutedEventArgs e) {
            try {
                if (FenleFen.MainWindow.sett.PlaySound) {
                    if (player == null) {
                        player = new MediaPlayer();
                        player.Open(new Uri(FenleFen.MainWindow.path + "Resources\\turn.wav", UriKind.Absolute));
                    }
                    // Rewinding to zero before Play makes the sound start from the beginning on
                    // every turn, even if the previous play has not finished.
                    player.Position = new TimeSpan(0, 0, 0, 0);
                    player.Play();
                }
            } catch (Exception) {

            }
        }
        #endregion
    }
}
