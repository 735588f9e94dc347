/*
 * Tests the Weather class against local HTTP servers that each answer one request with a fixed
 * feed. Each report test points the static Weather.DataAddress at a fresh server, calls
 * GetWeatherReport, then calls GetForecast, which returns that same report's forecast, so the two
 * calls must stay in this order. The checks cover translation of place and sky texts, conversion
 * between Fahrenheit and Celsius, the answer to an empty feed, and the choice of day or night
 * pictures.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using FenleFen;
using Xunit;

public class WeatherTests
{
    // Serves one answer of the weather service on 127.0.0.1 and returns its address.
    static string Serve(string xml)
    {
        // Starts at port 18080 and moves up one port whenever Start throws HttpListenerException,
        // such as when the port is taken. The loop ends only by returning.
        for (int port = 18080; ; port++)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                listener.Start();
            }
            catch (HttpListenerException)
            {
                continue;
            }
            // Answers exactly one request and then stops, so each address serves a single
            // GetWeatherReport call. The thread is a background thread, so it does not hold the
            // test run open if no request comes.
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Stop();
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port + "/";
        }
    }

    [Fact]
    public void GetWeatherReportTranslatesAndConvertsFahrenheit()
    {
        // This feed is in Fahrenheit. The current 50 F gives 10 C, and the forecasts give highs
        // 20, 15, 5, 25, 30 and lows 0, 5, -5, 10, 15 by (F - 32) * 5 / 9; for example, (68 - 32)
        // * 5 / 9 = 20.
        Weather.DataAddress = Serve(
            "<weatherdata><weather weatherlocationname=\"Beijing, CHN\" degreetype=\"F\">" +
            "<current temperature=\"50\" skycode=\"26\" skytext=\"Cloudy\"/>" +
            "<forecast low=\"32\" high=\"68\" skycodeday=\"26\" skytextday=\"Cloudy\"/>" +
            "<forecast low=\"41\" high=\"59\" skycodeday=\"11\" skytextday=\"Showers\"/>" +
            "<forecast low=\"23\" high=\"41\" skycodeday=\"14\" skytextday=\"Snow\"/>" +
            "<forecast low=\"50\" high=\"77\" skycodeday=\"24\" skytextday=\"Windy\"/>" +
            "<forecast low=\"59\" high=\"86\" skycodeday=\"45\" skytextday=\"Sunny\"/>" +
            "</weather></weatherdata>") + "data.aspx?wealocations=";

        string[] info = Weather.GetWeatherReport("zh-CN", "CHXX0008");

        Assert.Equal("北京", info[0]);
        // Slot 1 holds Celsius and slot 2 Fahrenheit. Slots 5 and 6 are the first forecast day's
        // low and high in Celsius.
        Assert.Equal("10", info[1]);
        Assert.Equal("50", info[2]);
        Assert.Equal("26", info[3]);
        Assert.Equal("多云", info[4]);
        Assert.Equal("0", info[5]);
        Assert.Equal("20", info[6]);
        WeatherProvider.Forecast f = Weather.GetForecast();
        Assert.Equal(new[] { 20, 15, 5, 25, 30 }, new[] { f.day1tempH, f.day2tempH, f.day3tempH, f.day4tempH, f.day5tempH });
        Assert.Equal(new[] { 0, 5, -5, 10, 15 }, new[] { f.day1tempL, f.day2tempL, f.day3tempL, f.day4tempL, f.day5tempL });
        Assert.Equal("多云", f.day1text);
        Assert.Equal("阵雨", f.day2text);
        Assert.Equal("Sunny", f.day5text);
        // Day 1 (sky code 26) takes its day picture in hours 5 to 21 and its night picture otherwise.
        string day1pic = DateTime.Now.Hour > 4 && DateTime.Now.Hour < 22 ? "m_weather_02.png" : "m_weather_34.png";
        Assert.Equal(new[] { day1pic, "m_weather_18.png", "m_weather_22.png", "m_weather_a.png", "m_weather_08.png" },
            new[] { f.day1weatherpic, f.day2weatherpic, f.day3weatherpic, f.day4weatherpic, f.day5weatherpic });
    }

    [Fact]
    public void GetWeatherReportOfACelsiusFeedConvertsOnlyTheFahrenheitSlotAndTranslatesWholeEntries()
    {
        // "yingtan" is the table's last entry; "snow" and "thunder" begin longer entries before their own.
        Weather.DataAddress = Serve(
            "<weatherdata><weather weatherlocationname=\"yingtan, CHN\" degreetype=\"C\">" +
            "<current temperature=\"10\" skycode=\"14\" skytext=\"Snow\"/>" +
            "<forecast low=\"0\" high=\"20\" skycodeday=\"26\" skytextday=\"Clear\"/>" +
            "<forecast low=\"-5\" high=\"5\" skycodeday=\"4\" skytextday=\"Thunder\"/>" +
            "</weather></weatherdata>") + "data.aspx?wealocations=";

        // With degreetype C, the current 10 stays in slot 1 and is converted for slot 2 as 10 * 9
        // / 5 + 32 = 50. The forecast values pass through unchanged.
        Assert.Equal(new[] { "鹰潭", "10", "50", "14", "雪", "0", "20" }, Weather.GetWeatherReport("zh-CN", "CHXX0026"));
        WeatherProvider.Forecast f = Weather.GetForecast();
        Assert.Equal(new[] { 20, 0, 5, -5 }, new[] { f.day1tempH, f.day1tempL, f.day2tempH, f.day2tempL });
        Assert.Equal(new[] { "晴朗", "雷声" }, new[] { f.day1text, f.day2text });
    }

    [Fact]
    public void GetWeatherReportOfAnUnknownPlaceGivesNoValues()
    {
        // The widget keeps what it shows when the report has no current temperature.
        Weather.DataAddress = Serve("<weatherdata/>") + "data.aspx?wealocations=";

        Assert.All(Weather.GetWeatherReport("zh-CN", "NOWHERE"), Assert.Null);
    }

    [Fact]
    public void GetWeatherPicChoosesByCodeDayAndNight()
    {
        // sunrise -1 and sunset 24 make every hour day; sunrise 24 and sunset -1 every hour night.
        Assert.Equal("m_weather_01.png", Weather.GetWeatherPic(32, -1, 24));
        Assert.Equal("m_weather_33.png", Weather.GetWeatherPic(32, 24, -1));
        Assert.Equal("m_weather_11.png", Weather.GetWeatherPic(20, -1, 24));
        Assert.Equal("m_weather_37.png", Weather.GetWeatherPic(20, 24, -1));
        // Code 41 at night and code 23 by day map to other numbered pictures. Code 99 gives the
        // same picture as code 32 at night.
        Assert.Equal("m_weather_25.png", Weather.GetWeatherPic(41, 24, -1));
        Assert.Equal("m_weather_32.png", Weather.GetWeatherPic(23, -1, 24));
        Assert.Equal("m_weather_33.png", Weather.GetWeatherPic(99, 24, -1));
    }
}
