/*
 * Wraps a text block named header as one list entry: Header reads and writes its text, Order is a
 * plain number, and setting Selected repaints the background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IBookReader.UserControls
{
    /// <summary>
    /// One place found by WeatherSet's search; a click selects it.
    /// </summary>
    public partial class LocationItem : UserControl
    {
        private bool selected;

        public LocationItem()
        {
            InitializeComponent();
        }

        public string Header
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public int Order { get; set; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // Deselecting paints a Transparent brush, so the control shows whatever lies
                // behind it.
                Background = value ? SystemColors.HighlightBrush : Brushes.Transparent;
            }
        }
    }
}
