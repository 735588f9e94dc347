/*
 * Draws one leaf image that drifts left across a Canvas on each rendered frame. The constructor
 * picks a random image, start position, size and speed, and hooks MoveLeaf to
 * CompositionTarget.Rendering outside design mode. MoveLeaf moves the leaf only while Enabled is
 * true, fades it in and out, and respawns it on the right once it passes stageWidth. After six
 * respawns the leaf disables itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace FenleFen
{
    public partial class Leaf : UserControl
    {
        private double cX;
        private double cY;
        private double speed;
        private bool _enabled;
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
        private int stageWidth = -100;
        private static Random ranNum = new Random();
        private int seed = 1;
        private int count;
        public Leaf(int seed)
        {
            InitializeComponent();
            this.seed = seed;
            Random ran = new Random(System.Environment.TickCount * seed);
            Image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(MainWindow.path + String.Format("\\res\\Weather\\layer_flur{0}.png",ran.Next(1,3))));
            // This is the number of pixels moved per frame. Next(500) gives 0 to 499, so the raw
            // value runs from about 0.0007 to 3.33. Anything under 2 is raised to 2; for example,
            // 150 gives about 1.0, which becomes 2.
            speed = (0.1 + ranNum.Next(500)) / 150;
            if (speed < 2)
            {
                speed = 2;
            }
            cX = 300 + ran.Next(0, 200);
            Canvas.SetLeft(this, cX);
            ran = new Random(System.Environment.TickCount * ran.Next()*seed);
            cY = ran.Next(0, 120);
            // Next(6,13) gives 6 to 12, so the leaf is drawn at 0.6 to 1.2 of its size.
            Scale.ScaleX = (double)ran.Next(6, 13)/10;
            Scale.ScaleY = Scale.ScaleX;
            Opacity = 0;
            if (!IsInDesignMode())
            {
                CompositionTarget.Rendering += MoveLeaf;
            }
        }
        private void MoveLeaf(object sender, EventArgs e)
        {
            if (Enabled)
            {
                cX = Canvas.GetLeft(this) - speed;
                if (cX > 200 && Opacity < 1)
                {
                    Opacity += 0.05;
                }
                // With stageWidth at -100, fading out starts once the left edge goes below 0. At
                // 0.05 per frame, it takes 20 frames from full opacity.
                if (cX < stageWidth + 100 && Opacity > 0)
                {
                    Opacity -= 0.05;
                }
                Rotation.Angle -= 1;
                Canvas.SetLeft(this, cX);
                Canvas.SetTop(this, cY);
                if (cX < stageWidth)
                {
                    // The new Random, seeded from TickCount times seed, picks this leaf's new
                    // position, image and scale; count keeps the number of respawns.
                    Random ran = new Random(System.Environment.TickCount * seed);
                    cX = 300 + ran.Next(0, 200);
                    cY = ran.Next(0, 120);
                    Image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(MainWindow.path + String.Format("\\res\\Weather\\layer_flur{0}.png", ran.Next(1, 3))));
                    Scale.ScaleX = (double)ran.Next(6, 13) / 10;
                    Scale.ScaleY = Scale.ScaleX;
                    count++;
                    if (count > 5)
                    {
                        Enabled = false;
                    }
                    Canvas.SetLeft(this, cX);
                    Canvas.SetTop(this, cY);
                }
            }
        }
        /// <summary>
        /// 判断是否为设计模式
        /// </summary>
        private bool IsInDesignMode()
        {
            return (bool)DependencyPropertyDescriptor
            .FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement))
            .Metadata.DefaultValue;
        }
    }
}
