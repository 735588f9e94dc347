/*
 * Makes one star image twinkle on a Canvas from the CompositionTarget.Rendering event. The
 * constructor places a random star image at opacity 0 with a random fade step. Each frame Twinkle
 * raises opacity to 1, then lowers it to 0.4, and counts each return. After ten twinkles the star
 * jumps once to a new spot, and when the count reaches 21 it stops updating.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows;

namespace FenleFen
{
    /// <summary>
    /// Star.xaml 的交互逻辑
    /// </summary>
    public partial class Star : UserControl
    {
        public Star(int seed)
        {
            InitializeComponent();
            // Adding one keeps the multiplier nonzero when seed is 0. Next(1, 4) picks star1 to
            // star3.
            var Rnd = new Random(Environment.TickCount * (seed + 1));
            Image.Source = new BitmapImage(new Uri(MainWindow.path + string.Format("\\res\\Weather\\star{0}.png", Rnd.Next(1, 4))));
            // Left falls in -50 to 349 and top in -50 to 199, so a star may start partly past the
            // top-left edge.
            Canvas.SetLeft(this, Rnd.Next(-50, this.stageWidth));
            Canvas.SetTop(this, Rnd.Next(-50, this.stageHeight));
            this.Opacity = 0;
            // Next(10) / 800 gives a step of 0 to 0.01125 per frame. With a draw of 8 the step is
            // 0.01, so rising from 0 to 1 takes 100 frames and falling to 0.4 takes 60.
            this.speed = Rnd.Next(10)/800.0;
            if (!IsInDesignMode())
                System.Windows.Media.CompositionTarget.Rendering += Twinkle;

        }
        /// <summary>
        /// Setting this only stops updates and leaves visibility alone, so a disabled star keeps
        /// its last opacity. It starts false.
        /// </summary>
        public bool Enabled
        {
            set { this._enabled = value; }
            get { return this._enabled; }
        }
        private double speed;
        private static Random ranNum = new Random();
        private int stageWidth = 350;
        private int stageHeight = 200;
        private bool up = true;
        private bool _enabled;
        private int count = 0;

        private void Twinkle(object sender, EventArgs e)
        {
            if (Enabled == false)
                return;
            if (up)          
                this.Opacity += speed;    
            else           
                this.Opacity -= speed; 
            
            // Direction flips only after a limit is crossed, so opacity can pass 1 or 0.4 by up to
            // one step before turning.
            if (Opacity >= 1 && up == true) up = false;
            if (Opacity <= 0.4 && up == false)
            {
                up = true;
                count++;
                // After the tenth twinkle the star moves once and restarts from opacity 0; the new speed can
                // differ from the first, since it is divided by 700 rather than 800.
                if (count == 10)
                {
                    var Rnd = new Random(Environment.TickCount * (count + 1));
                    Image.Source = new BitmapImage(new Uri(MainWindow.path + string.Format("\\res\\Weather\\star{0}.png", Rnd.Next(1, 4))));
                    Canvas.SetLeft(this, Rnd.Next(-50, this.stageWidth));
                    // After the move, top ranges from 0 to 199 rather than starting at -50.
                    Canvas.SetTop(this, Rnd.Next(this.stageHeight));
                    this.Opacity = 0;
                    this.speed = Rnd.Next(10) / 700.0;
                }
            }
            // This runs every frame, so updates stop on the frame the count reaches 21.
            if (count > 20)
                Enabled = false;
        }
        private bool IsInDesignMode()
        {
            return (bool)System.ComponentModel.DependencyPropertyDescriptor
                .FromProperty(System.ComponentModel.DesignerProperties.IsInDesignModeProperty,
                typeof(System.Windows.FrameworkElement)).Metadata.DefaultValue;
        }
    }
}
