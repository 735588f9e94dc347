/*
 * Shows one forecast icon that changes image through a two-part flip. FlipWeather stores a new,
 * non-empty image name in temp and starts FlipAnim1. The completion handler then loads that image
 * from res\Weather under MainWindow.path and starts FlipAnim2. Setting Order delays FlipAnim1 so
 * that the items flip one after another.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace FenleFen
{
    public partial class ForecastItem : UserControl
    {
        public string temp = "";
        public ForecastItem()
        {
            InitializeComponent();
        }
        private void DoubleAnimation_Completed(object sender, EventArgs e)
        {
            Icon.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(MainWindow.path + "\\res\\Weather\\" + temp));
            Storyboard flipAnim = (Storyboard)Icon.Resources["FlipAnim2"];
            flipAnim.Begin();
        }
        private int _order;
        public int Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
                Storyboard flipAnim = (Storyboard)Icon.Resources["FlipAnim1"];
                // With Order 2 and forecastBeginTime 100, the flip starts after 250*2+100 = 600
                // ms.
                flipAnim.BeginTime = TimeSpan.FromMilliseconds(250*value+MainWindow.sett.forecastBeginTime);
            }
        }
        public void FlipWeather(string i)
        {
            if (i != temp && !string.IsNullOrEmpty(i))
            {
                temp = i;
                Storyboard flipAnim = (Storyboard)Icon.Resources["FlipAnim1"];
                flipAnim.Begin();
            }
        }
    }
}
