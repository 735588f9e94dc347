// Stand-in for Telerik UI for WPF (not served by any registry): RadBook and RadSlider with the
// members this program calls. RadBook shows a plain spread of two pages; page-turn animation is
// the real library's.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls
{
    public class RadSlider : Slider
    {
    }

    /// <summary>
    /// Shows the items at RightPageIndex - 1 (left) and RightPageIndex (right).
    /// </summary>
    public class RadBook : ItemsControl
    {
        private readonly ContentPresenter left = new ContentPresenter();
        private readonly ContentPresenter right = new ContentPresenter();
        private readonly UniformGrid spread = new UniformGrid { Columns = 2, Rows = 1 };
        private int rightPageIndex;

        public event EventHandler<RadRoutedEventArgs> PageChanged;

        public RadBook()
        {
            OverridesDefaultStyle = true;
            spread.Children.Add(left);
            spread.Children.Add(right);
            AddVisualChild(spread);
        }

        public int RightPageIndex
        {
            get { return rightPageIndex; }
            set
            {
                if (value < 0 || value > Items.Count)
                    throw new ArgumentOutOfRangeException("value");
                bool changed = value != rightPageIndex;
                rightPageIndex = value;
                ShowSpread();
                if (changed && PageChanged != null)
                    PageChanged(this, new RadRoutedEventArgs());
            }
        }

        public void NextPage()
        {
            if (rightPageIndex < Items.Count - 1)
                RightPageIndex = Math.Min(rightPageIndex + 2, Items.Count - 1);
        }

        private void ShowSpread()
        {
            left.ContentTemplate = right.ContentTemplate = ItemTemplate;
            left.Content = rightPageIndex > 0 ? Items[rightPageIndex - 1] : null;
            right.Content = rightPageIndex < Items.Count ? Items[rightPageIndex] : null;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            rightPageIndex = Math.Min(rightPageIndex, Items.Count);
            ShowSpread();
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return spread;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            spread.Measure(constraint);
            return spread.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            spread.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
