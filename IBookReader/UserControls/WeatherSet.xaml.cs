/*
 * Lets the user show or hide a weather widget in the main window's top panel, and choose a weather
 * location by searching. A search runs on a new STA thread. It clears the old results, asks the
 * widget's current provider for matching locations, and adds one clickable row per result through
 * the Dispatcher. Clicking a row sets SelectedIndex. That marks the row, writes the city and code
 * into the shared weather data and settings, and refreshes the widget's weather at once. The
 * widget is the shared Main.tianqi instance, created if it is null and reused afterwards.
 */
using FenleFen;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IBookReader.UserControls {
    /// <summary>
    /// WeatherSet.xaml 的交互逻辑
    /// </summary>
    public partial class WeatherSet : UserControl {
        #region Variables
        private NewsInfo ibook;
        private MainWindow htc;
        private List<MainWindow.Location> locations = new List<MainWindow.Location>();
        /// <summary>
        /// -1 means no row is selected; any other value indexes both locationsStack.Children and
        /// locations.
        /// </summary>
        private int selIndex = -1;
        #endregion

        #region Constructors
        public WeatherSet() {
            InitializeComponent();
            this.Loaded += WeatherSet_Loaded;
        }
        #endregion

        #region Methods
        private void WeatherSet_Loaded(object sender, RoutedEventArgs e) {
            ibook = (NewsInfo)Application.Current.MainWindow;
            showHtc.IsChecked = MainWindow.sett.ShowHTC;
            // Captured at load, and again by showHtc_Checked when it first creates the widget.
            htc = Main.tianqi;
        }
        private void showHtc_Checked(object sender, RoutedEventArgs e) {
            // The widget is added only while the grid is empty, so a later check does nothing once
            // it is shown. The ShowHTC flag is also set only on this path.
            if (ibook.topPanel.weatherGrid.Children.Count == 0) {
                if (Main.tianqi == null) {
                    Main.tianqi = new MainWindow();
                    Main.tianqi.VerticalAlignment = VerticalAlignment.Top;
                    Main.tianqi.HorizontalAlignment = HorizontalAlignment.Center;
                }
                htc = Main.tianqi;
                ibook.topPanel.weatherGrid.Children.Add(Main.tianqi);
                MainWindow.sett.ShowHTC = true;
            }
        }
        public int SelectedIndex {
            get => selIndex;
            set {
                // Reselecting the current row is ignored, which keeps the deselect step below from
                // clearing the row that was just marked.
                if (value == selIndex) return;
                if (value > -1) {
                    ((LocationItem)locationsStack.Children[value]).Selected = true;
                    MainWindow.weatherData.locationName = locations[value].City;
                    MainWindow.sett.locationcode = locations[value].Code;
                    // Calling the timer handler directly updates the weather now instead of
                    // waiting for the next tick.
                    htc.weatherTimer_Tick(null, EventArgs.Empty);
                }
                // A new search resets selIndex as it empties the list, so the old index is still a
                // row here.
                if (selIndex > -1 && selIndex < locationsStack.Children.Count)
                    ((LocationItem)locationsStack.Children[selIndex]).Selected = false;
                selIndex = value;
            }
        }
        private void searchLocation_Click(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(locationInput.Text)) {
                string name = locationInput.Text;
                // The text is copied before the thread starts, so later edits to the box do not
                // change this query.
                Thread thread = new Thread(() => Search(name));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }
        /// <summary>
        /// Runs on a worker thread. Every touch of a control, and of the locations list and
        /// selIndex, goes through the Dispatcher, so the UI thread never sees them half-changed.
        /// </summary>
        private void Search(string name) {
            loadingProgBar.Dispatcher.Invoke(() => loadingProgBar.Visibility = Visibility.Visible);
            locationsStack.Dispatcher.Invoke(() => {
                locations.Clear();
                locationsStack.Children.Clear();
                selIndex = -1;
            });
            // The provider lookup runs on the worker thread, so the UI thread is not held up while
            // it waits.
            List<MainWindow.Location> myLocations = htc.currentProvider.GetLocation(name);
            foreach (MainWindow.Location l in myLocations) {
                locationsStack.Dispatcher.Invoke(
                    () => {
                        LocationItem item = new LocationItem();
                        item.Header = l.City;
                        // Order is the row's position when it is added; for example, the third
                        // result gets 2.
                        item.Order = locationsStack.Children.Count;
                        item.MouseLeftButtonDown += Item_MouseLeftButtonDown;
                        locationsStack.Children.Add(item);
                        // Added with its row, so the row at index n and locations[n] describe the
                        // same place.
                        locations.Add(l);
                    });
            }
            loadingProgBar.Dispatcher.Invoke(() => loadingProgBar.Visibility = Visibility.Hidden);
        }
        /// <summary>
        /// The index comes from the row's current position in the stack; for example, clicking the
        /// second row sets SelectedIndex to 1.
        /// </summary>
        private void Item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => SelectedIndex = locationsStack.Children.IndexOf((LocationItem)sender);
        private void apply_Click(object sender, RoutedEventArgs e) => htc.UpdateSettings();
        private void locationInput_KeyDown(object sender, KeyEventArgs e) {
            // Pressing Return starts the same search as the search button, with the same copied
            // text.
            if (e.Key == Key.Return && !string.IsNullOrEmpty(locationInput.Text)) {
                string name = locationInput.Text;
                Thread thread = new Thread(() => Search(name));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }
        private void showHtc_Unchecked(object sender, RoutedEventArgs e) {
            MainWindow.sett.ShowHTC = false;
            // Clearing the grid removes the widget from view, but Main.tianqi still holds it, so
            // checking the box again adds the same instance back.
            if (Main.tianqi != null) ibook.topPanel.weatherGrid.Children.Clear();
        }
        #endregion
    }
}
