// Stand-in for the MSN weather service that FenleFen's Weather reads: answers data.aspx and
// find.aspx on 127.0.0.1 from places.txt beside it. Usage: WeatherServer [port] (default 8088).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8088";
        string[][] places = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "places.txt"))
            .Where(l => l.Length > 0 && !l.StartsWith("#"))
            .Select(l => l.Split('|'))
            .ToArray();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("weather stand-in on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string page = context.Request.Url.AbsolutePath.TrimStart('/').ToLowerInvariant();
            string body;
            if (page == "data.aspx")
                body = Data(places, context.Request.QueryString["wealocations"] ?? "");
            else if (page == "find.aspx")
                body = Find(places, context.Request.QueryString["weasearchstr"] ?? "");
            else
                body = "<weatherdata/>";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Attr(string name, string value)
    {
        return " " + name + "=\"" + SecurityElement.Escape(value) + "\"";
    }

    static string Data(string[][] places, string code)
    {
        string[] p = places.FirstOrDefault(x => x[0].Equals(code, StringComparison.OrdinalIgnoreCase));
        if (p == null)
            return "<weatherdata/>";
        StringBuilder xml = new StringBuilder("<weatherdata><weather");
        xml.Append(Attr("weatherlocationname", p[1]) + Attr("weatherlocationcode", p[0]) + Attr("degreetype", "F") + ">");
        xml.Append("<current" + Attr("temperature", p[2]) + Attr("skycode", p[3]) + Attr("skytext", p[4]) + "/>");
        foreach (string day in p[5].Split(';'))
        {
            string[] d = day.Split(',');
            xml.Append("<forecast" + Attr("low", d[0]) + Attr("high", d[1]) + Attr("skycodeday", d[2]) + Attr("skytextday", d[3]) + "/>");
        }
        return xml.Append("</weather></weatherdata>").ToString();
    }

    static string Find(string[][] places, string text)
    {
        List<string[]> found = places.Where(x => text.Length > 0 && x[1].Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
        if (found.Count == 0)
            return "<weatherdata/>";
        StringBuilder xml = new StringBuilder("<weatherdata>");
        foreach (string[] p in found)
            xml.Append("<weather" + Attr("weatherlocationname", p[1]) + Attr("weatherlocationcode", p[0]) + "/>");
        return xml.Append("</weatherdata>").ToString();
    }
}
