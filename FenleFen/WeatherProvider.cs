using System.Collections.Generic;

namespace FenleFen
{
    /// <summary>
    /// The widget's source of weather: hands each call on to Weather.
    /// </summary>
    public class WeatherProvider
    {
        /// <summary>
        /// The five days read by the last weather report, day1 being today.
        /// </summary>
        public class Forecast
        {
            public int day1tempH, day1tempL, day2tempH, day2tempL, day3tempH, day3tempL, day4tempH, day4tempL, day5tempH, day5tempL;
            public string day1text, day1weatherpic, day2text, day2weatherpic, day3text, day3weatherpic, day4text, day4weatherpic, day5text, day5weatherpic;
        }

        public string[] GetWeatherReport(string locationcode)
        {
            return Weather.GetWeatherReport("zh-CN", locationcode);
        }

        public Forecast GetForecast()
        {
            return Weather.GetForecast();
        }

        public string GetWeatherPic(int sunrise, int sunset)
        {
            return Weather.GetWeatherPic(sunrise, sunset);
        }

        /// <summary>
        /// Empty where the service can't be reached: WeatherSet calls this on a worker thread.
        /// </summary>
        public List<MainWindow.Location> GetLocation(string s)
        {
            try
            {
                return Weather.GetLocation(s);
            }
            catch
            {
                return new List<MainWindow.Location>();
            }
        }
    }
}
