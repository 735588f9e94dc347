/*
 * Keeps the program's settings and the last weather report as XML files in the program folder, and
 * drives the weather widget from them. Both files are loaded into static fields when the class is
 * first used. The constructor builds five forecast tiles and the snow, leaf and star effects. It
 * then shows the saved weather at once and fetches a fresh report, both immediately and every 30
 * minutes. Each fetch runs on a worker thread, and its result is applied back on the UI thread,
 * where it overwrites weatherData and redraws through ShowWeather. Other screens read and change
 * sett directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace FenleFen
{
    /// <summary>
    /// The weather widget of the reader's home panel; it also keeps the program's settings.
    /// </summary>
    public partial class MainWindow : UserControl
    {
        /// <summary>
        /// Pairs a city name with its location code; WeatherProvider.GetLocation returns a list of
        /// these.
        /// </summary>
        public struct Location
        {
            public string City;
            public string Code;
        }

        /// <summary>
        /// The program's settings, saved as Settings.xml in the program's folder.
        /// </summary>
        public class Settings
        {
            public int forecastBeginTime = 1000;
            /// <summary>
            /// Sent to GetWeatherReport on every fetch; the tick copies it first, so a change made
            /// during a fetch takes effect on the next one.
            /// </summary>
            public string locationcode = "CHXX0008";
            // The server that stands for the weather service, such as "http://127.0.0.1:8088/"; empty for the service itself.
            public string weatherServer = "";
            public bool ShowHTC = true;
            public string FileName = "";
            /// <summary>
            /// The shelf's book paths in the order first opened; OpenBook adds a path only if it is
            /// not already here.
            /// </summary>
            public List<string> Books = new List<string>();
            public bool PlaySound = true;
            /// <summary>
            /// Empty leaves the synthesizer's current voice, because reading aloud calls
            /// SelectVoice only for a non-empty name.
            /// </summary>
            public string Voice = "";
            public int Rate = 0;
            public int Volume = 100;
            /// <summary>
            /// These three are turned into absolute URIs by PictureBrush, so each must be a full
            /// address or full file path.
            /// </summary>
            public string PageBg = "http://www.bookreader.example/htc/Readbg0.jpg";
            public string BookBg = "http://www.bookreader.example/htc/Imgb1.jpg";
            public string background = "http://www.bookreader.example/htc/ImgMK.jpg";
            public string FontFamily = "SimSun";
            public double FontSize = 16;
            /// <summary>
            /// Parsed with ColorConverter, and FontSet also matches it against the Tag strings of
            /// its colour items.
            /// </summary>
            public string FontColor = "#FF000000";
        }

        /// <summary>
        /// The weather last shown, saved as Weather.xml beside the settings.
        /// </summary>
        public class WeatherData
        {
            public string locationName = "";
            public string temperature = "";
            public string skyText = "";
            public string low = "";
            public string high = "";
            /// <summary>
            /// A file name under res\Weather; ShowWeather also compares it with fixed names to pick
            /// the snow, wind or night effect.
            /// </summary>
            public string weatherPic = "";
            public WeatherProvider.Forecast forecast = new WeatherProvider.Forecast();
        }

        /// <summary>
        /// File names are appended to this by plain concatenation, so it must end with a directory
        /// separator.
        /// </summary>
        public static string path = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Static initializers run in textual order, so path is already set when these two reads
        /// run.
        /// </summary>
        public static Settings sett = Read<Settings>("Settings.xml");
        public static WeatherData weatherData = Read<WeatherData>("Weather.xml");
        public WeatherProvider currentProvider = new WeatherProvider();
        /// <summary>
        /// A DispatcherTimer ticks on the UI thread, so each tick starts its fetch from there.
        /// </summary>
        private DispatcherTimer weatherTimer = new DispatcherTimer();
        private ForecastItem[] forecastItems = new ForecastItem[5];
        private List<SnowFlake> snowFlakes = new List<SnowFlake>();
        private List<Leaf> leaves = new List<Leaf>();
        private List<Star> stars = new List<Star>();

        public MainWindow()
        {
            InitializeComponent();
            // Builds one tile for each of the five forecast days; ShowWeather fills them by the
            // same index.
            for (int i = 0; i < 5; i++)
            {
                forecastItems[i] = new ForecastItem { Order = i, Width = 66 };
                forecastPanel.Children.Add(forecastItems[i]);
            }
            // Seeds 1–15 give 15 flakes, 8 leaves and 10 stars; each list gains exactly one item
            // per seed in its range, so the item for a given seed sits at index seed − 1.
            for (int seed = 1; seed <= 15; seed++)
            {
                snowFlakes.Add(new SnowFlake(seed));
                effects.Children.Add(snowFlakes[seed - 1]);
                if (seed <= 8)
                {
                    leaves.Add(new Leaf(seed));
                    effects.Children.Add(leaves[seed - 1]);
                }
                if (seed <= 10)
                {
                    stars.Add(new Star(seed));
                    effects.Children.Add(stars[seed - 1]);
                }
            }
            // Shows the saved report before any fetch, so the widget is filled even when the
            // service can't be reached.
            ShowWeather();
            weatherTimer.Interval = TimeSpan.FromMinutes(30);
            weatherTimer.Tick += weatherTimer_Tick;
            weatherTimer.Start();
            weatherTimer_Tick(null, EventArgs.Empty);
        }

        /// <summary>
        /// Any failure, such as a missing file or malformed XML, yields a new T with its field
        /// defaults; for example, a first run gets locationcode CHXX0008.
        /// </summary>
        private static T Read<T>(string name) where T : new()
        {
            try
            {
                using (FileStream stream = File.OpenRead(path + name))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch
            {
                return new T();
            }
        }

        private static void Write<T>(string name, T value)
        {
            // File.Create replaces an existing file, so the whole object is rewritten each time.
            using (FileStream stream = File.Create(path + name))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }

        public static void WriteSettings()
        {
            Write("Settings.xml", sett);
        }

        public void WriteWeather()
        {
            Write("Weather.xml", weatherData);
        }

        /// <summary>
        /// Fetches the report off the UI thread; a failed fetch keeps what is shown.
        /// </summary>
        public void weatherTimer_Tick(object sender, EventArgs e)
        {
            // With no server set, the addresses in Weather are left as they are.
            if (!string.IsNullOrEmpty(sett.weatherServer))
            {
                Weather.DataAddress = sett.weatherServer + "data.aspx?src=vista&wealocations=";
                Weather.FindAddress = sett.weatherServer + "find.aspx?weasearchstr=";
            }
            string code = sett.locationcode;
            // The continuation is scheduled on the context of the calling thread, so ShowWeather
            // touches the controls on the UI thread; this holds only when the tick is called from
            // there.
            Task.Run(() => currentProvider.GetWeatherReport(code)).ContinueWith(t =>
            {
                // A faulted task or a report without a temperature at index 1 leaves weatherData
                // and the display unchanged.
                if (t.IsFaulted || t.Result[1] == null)
                    return;
                string[] info = t.Result;
                weatherData.locationName = info[0];
                weatherData.temperature = info[1];
                weatherData.skyText = info[4];
                weatherData.low = info[5];
                weatherData.high = info[6];
                weatherData.weatherPic = currentProvider.GetWeatherPic(6, 18);
                weatherData.forecast = currentProvider.GetForecast();
                ShowWeather();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ShowWeather()
        {
            locationText.Text = weatherData.locationName;
            temperatureText.Text = weatherData.temperature + "°C";
            skyText.Text = weatherData.skyText;
            rangeText.Text = weatherData.low + "° ~ " + weatherData.high + "°";
            if (!string.IsNullOrEmpty(weatherData.weatherPic))
                weatherPic.Source = new BitmapImage(new Uri(path + "res\\Weather\\" + weatherData.weatherPic));
            WeatherProvider.Forecast f = weatherData.forecast;
            int[] highs = { f.day1tempH, f.day2tempH, f.day3tempH, f.day4tempH, f.day5tempH };
            int[] lows = { f.day1tempL, f.day2tempL, f.day3tempL, f.day4tempL, f.day5tempL };
            string[] pics = { f.day1weatherpic, f.day2weatherpic, f.day3weatherpic, f.day4weatherpic, f.day5weatherpic };
            string[] weekdays = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
            for (int i = 0; i < 5; i++)
            {
                // Only index 0 gets the fixed label; the others use the weekday i days ahead. For
                // example, on a Friday (DayOfWeek 5), i = 1 gives index 6 and i = 2 wraps to 0.
                forecastItems[i].Day.Text = i == 0 ? "今天" : weekdays[(int)DateTime.Now.AddDays(i).DayOfWeek];
                forecastItems[i].TemperatureH.Text = highs[i] + "°";
                forecastItems[i].TemperatureL.Text = lows[i] + "°";
                forecastItems[i].FlipWeather(pics[i]);
            }
            string pic = weatherData.weatherPic;
            bool snow = pic == "m_weather_22.png" || pic == "m_weather_25.png";
            bool wind = pic == "m_weather_32.png" || pic == "m_weather_a.png";
            bool night = pic == "m_weather_33.png";
            // Each effect is switched off unless the current picture matches; leaves and stars are
            // also hidden, while snowflakes only have Enabled set.
            foreach (SnowFlake s in snowFlakes)
                s.Enabled = snow;
            foreach (Leaf l in leaves)
            {
                l.Enabled = wind;
                l.Visibility = wind ? Visibility.Visible : Visibility.Hidden;
            }
            foreach (Star s in stars)
            {
                s.Enabled = night;
                s.Visibility = night ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// WeatherSet's Apply: saves the settings and fetches at once.
        /// </summary>
        public void UpdateSettings()
        {
            // Saves first, then fetches, so a new server or location is both kept and used at
            // once.
            WriteSettings();
            weatherTimer_Tick(null, EventArgs.Empty);
        }
    }
}
