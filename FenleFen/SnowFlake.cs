/*
 * Animates one falling snow image on a Canvas from the per-frame CompositionTarget.Rendering
 * event. The constructor picks a random image, speed and position. Each frame MoveSnowFlake fades
 * the flake in, sways it sideways and moves it down. Once it passes stageHeight it respawns above
 * the top. Frames do nothing unless Enabled is true, and the flake disables itself on its eleventh
 * respawn.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace FenleFen
{
    /// <summary>
    /// SnowFlake.xaml 的交互逻辑
    /// </summary>
    public partial class SnowFlake : UserControl
    {
         private double cX; // centre x relative to cnavas
         private double cY;  // centre y relative to the canvas
         private double radians; // number of radians 
         private double speed;
        public SnowFlake(int seed)
        {
            InitializeComponent();
            this.seed = seed;
            // The generator is seeded with the tick count times seed, so flakes built in the same
            // tick with different seeds draw different values. Next(1, 6) picks one of snow1 to
            // snow5.
            var Rnd = new Random(Environment.TickCount * seed);
            Image.Source = new BitmapImage(new Uri(MainWindow.path + string.Format("\\res\\Weather\\snow{0}.png", Rnd.Next(1, 6))));
            // Speed comes from the shared static generator. Next(500) gives 0 to 499, so speed
            // runs from 0.0005 to about 2.5; a draw of 199 gives exactly 1.0.
            speed = (0.1 + ranNum.Next(500)) / 200.0;
            if (!IsInDesignMode())
                System.Windows.Media.CompositionTarget.Rendering += MoveSnowFlake;
            this.Opacity = 0;
            Canvas.SetLeft(this, Rnd.Next(300));
            Canvas.SetTop(this, Rnd.Next(500));
        }
        /// <summary>
        /// _enabled starts false, so frames are ignored until a caller sets this to true.
        /// </summary>
        public bool Enabled
        {
            set 
            { 
                this._enabled = value;
                if (value)
                    this.Visibility = System.Windows.Visibility.Visible;
                else
                    this.Visibility = System.Windows.Visibility.Hidden;
            }
            get { return this._enabled; }
        }
        private int stageHeight=160;
        private int seed=1;

        private static Random ranNum = new Random();

        private void MoveSnowFlake(object sender, EventArgs e)
        {
            if (Enabled == false)
                return;
            if (this.Opacity <= 1)
                this.Opacity += 0.02;
            // With speed 1.0, radians grows by 0.125 a frame. x moves by cos(0.2 * radians),
            // between -1 and 1 pixel, which gives a slow sway. y moves by 1.1 pixels, so a flake
            // starting at top 0 passes 160 after about 146 frames.
            radians += 0.5 * speed/4;
            cX = Canvas.GetLeft(this) + (Math.Cos(0.2 * radians));
            cY = Canvas.GetTop(this) + (speed * 1.1);
            Canvas.SetLeft(this, cX);
            Canvas.SetTop(this, cY);
            // Past the bottom, the flake restarts at -150 with a new image, an x of 0 to 299 and
            // opacity 0. On the eleventh pass count exceeds 10, so it is hidden and frozen.
            if (cY > stageHeight)
            {
                cY = -150;
                var Rnd = new Random(Environment.TickCount * seed);
                Image.Source = new BitmapImage(new Uri(MainWindow.path + string.Format("\\res\\Weather\\snow{0}.png", Rnd.Next(1, 6))));
                count++;
                if (count > 10)
                    this.Enabled = false;
                cX = Rnd.Next(300);
                this.Opacity = 0;
                Canvas.SetTop(this, cY);
                Canvas.SetLeft(this, cX);
            }
        }

        /// <summary>
        /// Returns the default of IsInDesignMode for FrameworkElement, which is true inside a
        /// design surface. This keeps the animation from being attached there.
        /// </summary>
        private bool IsInDesignMode()
        {
            return (bool)System.ComponentModel.DependencyPropertyDescriptor
                .FromProperty(System.ComponentModel.DesignerProperties.IsInDesignModeProperty,
                typeof(System.Windows.FrameworkElement)).Metadata.DefaultValue;
        }
        private int count = 0;
        private bool _enabled;
    }
}
