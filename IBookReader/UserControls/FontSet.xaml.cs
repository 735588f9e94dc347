/*
 * Edits the reading font's family, size and colour. Each change is written into sett at once and
 * then applied to both page views through the main window's RefreshPageSytle.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IBookReader.UserControls
{
    /// <summary>
    /// The reading font: family, size and colour, kept in sett.
    /// </summary>
    public partial class FontSet : UserControl
    {
        private NewsInfo f = (NewsInfo)Application.Current.MainWindow;

        public FontSet()
        {
            InitializeComponent();
            // Font names are listed in alphabetical order, so the saved family is matched as a
            // plain string.
            comb_family.ItemsSource = Fonts.SystemFontFamilies.Select(x => x.Source).OrderBy(x => x).ToList();
            comb_family.SelectedItem = FenleFen.MainWindow.sett.FontFamily;
            slider_size.Value = FenleFen.MainWindow.sett.FontSize;
            // FirstOrDefault gives null when no item's Tag equals the saved colour, and the box
            // then shows no selection.
            comb_color.SelectedItem = comb_color.Items.Cast<ComboBoxItem>().FirstOrDefault(x => (string)x.Tag == FenleFen.MainWindow.sett.FontColor);
            // Attached after the saved values are shown, so showing them writes nothing back.
            comb_family.SelectionChanged += comb_family_SelectionChanged;
            slider_size.ValueChanged += slider_size_ValueChanged;
            comb_color.SelectionChanged += comb_color_SelectionChanged;
        }

        /// <summary>
        /// RefreshPageSytle throws when the page picture can't be opened; this is ignored, so a
        /// font change is still kept in sett.
        /// </summary>
        private void Refresh()
        {
            try
            {
                f.RefreshPageSytle();
            }
            catch
            {
            }
        }

        private void comb_family_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The check skips a null selection, so sett keeps its last family.
            if (comb_family.SelectedItem != null)
                FenleFen.MainWindow.sett.FontFamily = comb_family.SelectedItem.ToString();
            Refresh();
        }

        private void slider_size_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FenleFen.MainWindow.sett.FontSize = e.NewValue;
            Refresh();
        }

        private void comb_color_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comb_color.SelectedItem != null)
                FenleFen.MainWindow.sett.FontColor = (string)((ComboBoxItem)comb_color.SelectedItem).Tag;
            Refresh();
        }
    }
}
