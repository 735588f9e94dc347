using System;
using System.Collections.Generic;
using System.Xml;

namespace FenleFen
{
    /// <summary>
    /// Get current weather from MSN Weather
    /// </summary>
    public class Weather
    {
        private static int skycode = 0;
        // The service's two addresses; MainWindow points them at the server that sett.weatherServer names.
        public static string DataAddress = "http://weather.service.msn.com/data.aspx?src=vista&wealocations=";
        public static string FindAddress = "http://weather.msn.com/find.aspx?weasearchstr=";
        public static WeatherProvider.Forecast forecast = new WeatherProvider.Forecast();
        public static string[] GetWeatherReport(string locale, string locationcode)
        {
            return GetWeatherReport(locale, locationcode, "");
        }
        public static string[] GetWeatherReport(string locale, string locationcode, string location)
        {
            string degreeType = "C";
            string[] Info = new string[7];
            int day = 1;

            // We are going to grab it from the MSN servers
            XmlTextReader WeatherInfo = new XmlTextReader(DataAddress
                + locationcode);
            WeatherInfo.XmlResolver = null;
            while (WeatherInfo.Read())
            {
                if (WeatherInfo.NodeType == XmlNodeType.Element)
                {
                    if (WeatherInfo.Name.Equals("weather"))
                    {
                        WeatherInfo.MoveToAttribute("weatherlocationname");
                        string locationname = WeatherInfo.Value.Replace(", CHN", "");
                        if (Text.IndexOf(locationname + " =") > 1)
                        {
                            Info[0] = Text.Substring(Text.IndexOf(locationname + " =") + locationname.Length + 2).Split('\r', '\n')[0];
                        }
                        else
                        {
                            Info[0] = WeatherInfo.Value;
                        }
                        WeatherInfo.MoveToAttribute("degreetype");
                        degreeType = WeatherInfo.Value;
                    }
                    if (WeatherInfo.Name.Equals("current"))
                    {
                        WeatherInfo.MoveToAttribute("temperature");
                        if (degreeType == "C")
                        {
                            Info[1] = WeatherInfo.Value;
                            Info[2] = ToFahrenheit(Convert.ToInt32(WeatherInfo.Value)).ToString();
                        }
                        else
                        {
                            Info[1] = ToCelsius(Convert.ToInt32(WeatherInfo.Value)).ToString();
                            Info[2] = WeatherInfo.Value;
                        }
                        WeatherInfo.MoveToAttribute("skycode");
                        Info[3] = WeatherInfo.Value;
                        skycode = Convert.ToInt32(WeatherInfo.Value);
                        WeatherInfo.MoveToAttribute("skytext");
                        if (Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2)
                        {
                            Info[4] = Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0];
                        }
                        else
                        {
                            Info[4] = WeatherInfo.Value;
                        }
                    }
                    if (WeatherInfo.Name.Equals("forecast"))
                    {
                        switch (day)
                        {
                            case 1: //今天
                                WeatherInfo.MoveToAttribute("low");
                                if (degreeType == "F")
                                {
                                    Info[5] = ToCelsius(Convert.ToInt32(WeatherInfo.Value)).ToString();
                                }
                                else
                                {
                                    Info[5] = WeatherInfo.Value;
                                }
                                WeatherInfo.MoveToAttribute("high");
                                if (degreeType == "F")
                                {
                                    Info[6] = ToCelsius(Convert.ToInt32(WeatherInfo.Value)).ToString();
                                }
                                else
                                {
                                    Info[6] = WeatherInfo.Value;
                                }
                                forecast.day1tempH = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("low");
                                forecast.day1tempL = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("skytextday");
                                forecast.day1text = Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2 ? Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0] : WeatherInfo.Value;
                                WeatherInfo.MoveToAttribute("skycodeday");
                                forecast.day1weatherpic = GetWeatherPic(Convert.ToInt32(WeatherInfo.Value), 4, 22);
                                break;
                            case 2:
                                WeatherInfo.MoveToAttribute("high");
                                forecast.day2tempH = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("low");
                                forecast.day2tempL = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("skytextday");
                                forecast.day2text = Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2 ? Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0] : WeatherInfo.Value;
                                WeatherInfo.MoveToAttribute("skycodeday");
                                forecast.day2weatherpic = GetWeatherPic(Convert.ToInt32(WeatherInfo.Value), 4, 22);
                                break;
                            case 3:
                                WeatherInfo.MoveToAttribute("low");
                                forecast.day3tempL = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("high");
                                forecast.day3tempH = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("skytextday");
                                forecast.day3text = Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2 ? Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0] : WeatherInfo.Value;
                                WeatherInfo.MoveToAttribute("skycodeday");
                                forecast.day3weatherpic = GetWeatherPic(Convert.ToInt32(WeatherInfo.Value), 4, 22);
                                break;
                            case 4:
                                WeatherInfo.MoveToAttribute("low");
                                forecast.day4tempL = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("high");
                                forecast.day4tempH = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("skytextday");
                                forecast.day4text = Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2 ? Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0] : WeatherInfo.Value;
                                WeatherInfo.MoveToAttribute("skycodeday");
                                forecast.day4weatherpic = GetWeatherPic(Convert.ToInt32(WeatherInfo.Value), 4, 22);
                                break;
                            case 5:
                                WeatherInfo.MoveToAttribute("low");
                                forecast.day5tempL = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("high");
                                forecast.day5tempH = degreeType == "F" ? ToCelsius(Convert.ToInt32(WeatherInfo.Value)) : Convert.ToInt32(WeatherInfo.Value);
                                WeatherInfo.MoveToAttribute("skytextday");
                                forecast.day5text = Text.IndexOf(WeatherInfo.Value.ToLower() + " =") > 2 ? Text.Substring(Text.IndexOf(WeatherInfo.Value.ToLowerInvariant() + " =") + WeatherInfo.Value.Length + 2).Split('\r', '\n')[0] : WeatherInfo.Value;
                                WeatherInfo.MoveToAttribute("skycodeday");
                                forecast.day5weatherpic = GetWeatherPic(Convert.ToInt32(WeatherInfo.Value), 4, 22);
                                break;
                        }
                        day++;
                    }
                }
            }
            WeatherInfo.Close();
            return Info;
        }

        public static string Text = @"
 clouds =多云
 cloudy =多云
 fair =晴
 fine =晴朗
 clear =晴朗
 sun =晴
 fog =雾
 foggy =雾
 dust =灰尘
 haze =薄雾
 smoke =烟雾
 hale =强
 shower =阵雨
 showers =阵雨
 sprinkles =中雨
 rain =雨
 rainy =雨
 mostly cloudy =大部多云
 thunderstorm =雷暴雨
 thunderstorms =雷暴雨
 t-storms =雷暴雨
 snow showers =阵雪
﻿ sleet =冰雹
﻿ flurry =疾风
﻿ flurries =疾风雪
 snow =雪
 snows =雪
﻿ blizzard =暴雪
 wind =大风
 windy =大风
﻿ gust =阵风
﻿ thunder =雷声
﻿ storm =暴风雨
 few =短暂
 partly cloudy =局部多云
 mostly cloudy =大部多云
 pm clouds =大部多云
 scattered =零星
﻿ strong =强
﻿ weak =弱
 hot =酷热
 icy =冰冻
﻿ frigid =寒冷
﻿ Drifting =飘
 Drizzle =毛毛雨
﻿ Hail =冰雹
 Heavy =大
 Light =小
 Sprinkles =中雨
﻿ not available =暂无数据
 Baotou =包头
﻿ Dongsheng =东胜
 Hohhot =呼和浩特
 Gujiao =古交
 Taiyuan =太原
 Baoding =保定
 Handan =邯郸
 Langfang =廊坊
﻿ Luanxian =滦县
 Qianan =迁安
 Qianxi =迁西
﻿ Qinhuangdao =秦皇岛
 Sanhe =三河
﻿ Shijiazhuang =石家庄
 Tangshan =唐山
 Xingtai =邢台
 zhangjiakou =张家口
 chengde =承德
 cangzhou =沧州
 hengshui =衡水
 Beijing =北京
 Dali =大理
 Dalian =大连
 Dandong =丹东
﻿ Donggang =东岗
 Gaizhou =盖州
﻿ Pulandian =普连店
 Shenyang =沈阳
 Wafangdian =瓦房店
 Yingkou =营口
﻿ Dashiqiao =大石桥
Heilongjiang =黑龙江
 Daqing =大庆
﻿ Harbin =哈尔滨
 Pingfang =平房
 Dezhou =德州
 qiqihaer =齐齐哈尔
﻿ mudanjiang =牡丹江
 jiamusi =佳木斯
 suihua =绥化
yichun =伊春
 Shanghai =上海
 Changshu =常熟
 Changzhou =常州
﻿ Danyang =丹阳
  Haian =海安
 Haimen =海门
﻿ Jiangdu =江都
 Jiangyin =江阴
﻿ Jintan =金坛
 Jurong =句容
 Kunshan =昆山
 Liyang =溧阳
﻿ Nanjing =南京
 Nantong =南通
 Qidong =启东
﻿ Rudong =如东
 Rugao =如皋
﻿ Suzhou =苏州
 Taicang =太仓
 Taizhou =泰州
 Tongzhou =通州
﻿ Wujiang =吴江
 Wujin =武进
 Wuxi =无锡
﻿ Wuxian =吴县
 Xishan =锡山
﻿ Yancheng =盐城
 Yangzhou =扬州
 Yixing =宜兴
 Zhangjiagang =张家港
﻿ Zhenjiang =镇江
 anqing =安庆
 bengbu =蚌埠
 chaohu =巢湖
﻿ chuzhou =滁州
 chizhou =池州
﻿ haozhou =毫州
 Hefei =合肥
 huaibei =淮北
 huainan =淮南
 huangshan =黄山
﻿  Liuan =六安
 maanshan =马鞍山
 suzhou =宿州
 Tongling =铜陵
﻿ Wuhu =芜湖
 xuancheng =宣城
 
 Shandong =山东
 Anqiu =安丘
 Changyi =昌邑
﻿ Gaomi =高密
 Jiaonan =胶南
 Jiaozhou =胶州
﻿ Jimo =即墨
 Laixi =莱西
﻿ Laizhou =莱州
 Linyi =临沂
 Pingdu =平度
 Qingdao =青岛
﻿ Qingzhou] =青州
 Rizhao =日照
 Rongcheng =荣成
﻿ Rushan =乳山
 Shouguang =寿光
﻿ Weifang =潍坊
 Weihai =威海
 Wendeng =文登
 Yantai =烟台
 Zhangqiu =章丘
﻿ Zhucheng =诸城
 Zibo =淄博

﻿ Tianjin =天津
 Baodi =宝坻
﻿ Hangu =汉沽
 Jinghai =静海
 Jixian =蓟县
 Ninghe =宁河
﻿ Tanggu =塘沽
 Wuqing =武清
Zhejiang =浙江
﻿ Cixi =慈溪
 Dongyang =东阳
﻿ Fenghua =奉化
 Fuyang =富阳
 Haining =海宁
 Haiyan =海盐
﻿ Hangzhou =杭州
 Huzhou =湖州
 Jiashan =嘉善
﻿ Jiaxing =嘉兴
 Jinhua =金华
﻿ Linhai =临海
 Ningbo =宁波
 Pinghu =平湖
﻿  Ruian =瑞安
 Shangyu =上虞
 Shaoxing =绍兴
﻿ Shengzhou =嵊州
 Taizhou =台州
﻿ Tonglu =桐乡
 Wenling =温岭
 Wenzhou =温州
 Xiaoshan =萧山
﻿ Yiwu =义乌
 Yueqing =乐清
 Yuyang =余杭
﻿ Yuyao =余姚
 Zhuji =诸暨
 Anxi =安溪
 Changle =长乐
 Dehua =德化
 fuan =福安
﻿ Fuqing =福清
 Fuzhou =福州
  Huian =惠安
﻿ Jinjiang =晋江
 jianyang =建阳
 longyan =龙岩
 Longhai =龙海
﻿  Nanan =南安
 nanping =南平
 ningde =宁德
 Putian =莆田
 Quanzhou =泉州
 Shishi =石狮
 sanming =三明
﻿ Xiamen =厦门
 Yongchun =永春
 Zhangpu =漳浦
﻿ Zhangzhou =漳州
Chongqing =重庆
﻿ Hechuan =合川
 Jiangjin =江津
 Nanchuan =南川
 Yongchuan =永川

﻿ Changsha =长沙
 Xiangtan =湘潭
 Zhuzhou =株州
 Hengyang =衡阳
﻿ yueyang =岳阳
 chenzhou =郴州
 changde =常德
﻿ yiyang =益阳
 loudi =娄底
﻿ shaoyang =邵阳
 zhangjiajie =张家界
﻿ huaihua =怀化
 yongzhou =永州
 Hanyang =汉阳
﻿ Jingzhou =荆州
 Shashi =沙市
 Wuchang =武昌
 Wuhan =武汉
﻿ Xiaogan =孝感
 Xiangfan =襄樊
 Yichang =宜昌
 ezhou =鄂州
 huangzhou =黄州 
 huangshi =黄石
 xianning =咸宁 
 Xi’an =西安  
 enshi =恩施
 shiyan =十堰 
jingmen =荆门
Sanya =三亚
 Zhengzhou =郑州
 shangqiu =商丘
 Anyang =安阳
﻿ xinxiang =新乡
 xuchang =许昌
 pingdingshan =平顶山
﻿ xinyang =信阳
 nanyang =南阳
﻿ kaifeng =开封
 luoyang =洛阳 
 jiaozuo =焦作
 hebi =鹤壁
﻿ puyang =濮阳
 zhoukou =周口
 luohe =漯河
﻿ zhumadian =驻马店
 sanmenxia =三门峡
 Guangdong =广东
  Baoan =宝安
 Boluo =博罗
  Chaoan =潮安
﻿ Chaoyang =潮阳
 Chaozhou =潮州
 Chenghai =澄海
﻿ Deqing =德庆
 Dongguan =东莞
﻿ Doumen =斗门
 Foshan =佛山
 Gaoyao =高要
 Guangzhou =广州
﻿ Heshan =鹤山
 Heyuan =河源
 Huangpu =黄埔
﻿ Huidong =惠东
 Huizhou =惠州
﻿ Huiyang =惠阳
 Jiangmen =江门
 Jiedong =揭东
 Jiexi =揭西
﻿ Jieyang =揭阳
 Kaiping =开平
 Longmen =龙门
﻿ Meizhou =梅州
  Nanao =南澳
﻿ Nanhai =南海
 Panyu =番禺
 Puning =普宁
 Qingyuan =清远
﻿ Shantou =汕头
 shanwei =汕尾
﻿ shaoguan =韶关
 Shekou =蛇口
 Shenzhen =深圳
﻿ Shunde =顺德
 Sihui =四会
﻿ Taishan =台山
 Xingning =兴宁
 Xinhui =新会
 Yangjiang =阳江
 Longmen =云浮
﻿ Zengcheng =增城
 zhanjiang =湛江
 Zhaoqing =肇庆
 Zhongshan =中山
﻿ Zhuhai =珠海

 Guizhou =贵州
﻿ Guiyang =贵阳
 zunyi =遵义
 anshun =安顺
 dujun =都均
﻿ kaili =凯里
 tongren =铜仁
 bijie =毕节
 liupanshui =六盘水
 xingyi =兴义


 Hainan =海南
 Qiongshan =琼山
 Haikou =海口

﻿ Sichuan =四川
 Chengdu =成都
 Jiangyou =江油
﻿ Mianyang =绵阳
 Shuangliu =双流

﻿ Yunnan =云南
 Jinning =晋宁
 Kuming =昆明
 Yuxi =玉溪
 Xianyang =咸阳
﻿ Yanliang =阎良
 Baiyin =白银
﻿ dingxi =定西
 gannan =甘南
 jiuquan =酒泉
 Lanzhou =兰州
﻿ linxia =临夏
 pingliang =平凉
 tianshui =天水
﻿ wuwei =武威
 zhangye =张掖
Xinjiang =新疆
 Urumqil =乌鲁木齐
fangcheng =防城港
 Nanning =南宁
 liuzhou =柳州
﻿ guilin =桂林
 wuzhou =梧州
 yulin =玉林
﻿ baishe =百色
 chinzhou =钦州
﻿ hechi =河池
 beihai =北海
 jilin =吉林
﻿ changchun =长春
siping =四平
﻿ tonghua =通化
 baicheng =白城
﻿ liaoyuan =辽源
 songyuan =松原
 huichun =珲春
jiangxi =江西
﻿ xinyu =新余
 nanchang =南昌
﻿ jiujiang =九江
 shangrao =上饶
 yichun =宜春
  jian =吉安
﻿ ganzhou =赣州
 jingdezheng =景德镇
 pingxiang =萍乡
﻿ yingtan =鹰潭";
        public Weather()
        {
        }
        /// <summary>
        /// Get a list of results from a user input location
        /// </summary>
        /// <param name="s">Location - Zip Code, Airport Code, or City</param>
        /// <returns>List of Location</returns>
        public static List<MainWindow.Location> GetLocation(string s)
        {
            MainWindow.Location Location = new MainWindow.Location();
            List<MainWindow.Location> LocationList = new List<MainWindow.Location>();
            //This is the location we will retrieve the code from
            XmlTextReader CityCode = new XmlTextReader(FindAddress + s);
            CityCode.XmlResolver = null;
            while (CityCode.Read())
            {
                if (CityCode.NodeType == XmlNodeType.Element)
                {
                    if (CityCode.Name.Equals("weather"))
                    {
                        CityCode.MoveToAttribute("weatherlocationname");
                        Location.City = CityCode.Value;
                        CityCode.MoveToAttribute("weatherlocationcode");
                        Location.Code = CityCode.Value;
                        LocationList.Add(Location);
                    }
                }
            }
            CityCode.Close();
            return LocationList;
        }
        /// <summary>
        /// Forecast read by the last weather report
        /// </summary>
        /// <returns>WeatherProvider.Forecast forecast</returns>
        public static WeatherProvider.Forecast GetForecast()
        {
            return forecast;
        }
        public static string GetWeatherPic(int sunrise, int sunset)
        {
            return GetWeatherPic(skycode, sunrise, sunset);
        }
        public static string GetWeatherPic(int skycode, int sunrise, int sunset)
        {
            switch (skycode)
            {

                case 26:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_02.png";
                    else
                        return "m_weather_34.png";
                case 27:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_03.png";
                    else
                        return "m_weather_35.png";
                case 28:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_06.png";
                    else
                        return "m_weather_38.png";
                case 35:
                case 39:
                    return "m_weather_12.png";
                case 45:
                case 46:
                    return "m_weather_08.png";
                case 19:
                case 20:
                case 21:
                case 22:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_11.png";
                    else
                        return "m_weather_37.png";
                case 29:
                case 30:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_03.png";
                    else
                        return "m_weather_35.png";
                case 33:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_06.png";
                    else
                        return "m_weather_38.png";
                case 5:
                case 13:
                case 14:
                case 15:
                case 16:
                    return "m_weather_22.png";
                case 18:
                case 25:
                case 41:
                case 42:
                case 43:
                    return "m_weather_25.png";
                case 1:
                case 2:
                case 3:
                case 4:
                case 37:
                case 38:
                case 47:
                    return "m_weather_15.png";
                case 31:
                case 32:
                case 34:
                case 36:
                case 44:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_01.png";
                    else
                        return "m_weather_33.png";
                case 23:
                    return "m_weather_32.png";
                case 24:
                    return "m_weather_a.png";
                case 9:
                case 10:
                case 11:
                case 12:
                case 40:
                    return "m_weather_18.png";
                case 6:
                case 7:
                case 8:
                case 17:
                    return "m_weather_15.png";
                default:
                    if (DateTime.Now.Hour < sunset && DateTime.Now.Hour > sunrise)
                        return "m_weather_01.png";
                    else
                        return "m_weather_33.png";
            }
        }
        /// <summary>
        /// Convert Fahrenheit degrees to Celsius
        /// </summary>
        public static int ToCelsius(int degrees)
        {
            return (int)Math.Round((degrees - 32) * 5 / 9m);
        }

        /// <summary>
        /// Convert Celsius degrees to Fahrenheit
        /// </summary>
        public static int ToFahrenheit(int degrees)
        {
            return (int)Math.Round(degrees * 9 / 5m + 32);
        }
    }
}
