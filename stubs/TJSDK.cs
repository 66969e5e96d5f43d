// Stand-in for the TJ SDK (ads, in-app purchase, analytics, remote config, rating): services that
// are not rebuilt here. It prints what it is asked. The channel comes from TJ_CHANNEL; its ad
// network is present unless TJ_ADS=off. A rewarded ad plays to its end; a purchase is never paid.
using System;
using System.Collections.Generic;
using TJ.DevKit;
using UnityEngine;

public static class TJApp
{
    public static string channel = Environment.GetEnvironmentVariable("TJ_CHANNEL") ?? "";

    public static void Quit()
    {
        Console.WriteLine("TJApp.Quit");
        Engine.quit = true;
    }
}

public static class TJCfg
{
    public static bool adOpen = Environment.GetEnvironmentVariable("TJ_ADS") != "off";

    public static void WaitForData(Action callback) { callback(); }
}

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public void ShowToast(string message) { Console.WriteLine("Toast: " + message); }

    public void RateGame(TomatoJoy.Rate.RateApp.Channel channel) { Console.WriteLine("RateGame: " + channel); }
}

namespace TomatoJoy.Rate
{
    public static class RateApp
    {
        public enum Channel { oppo, xiaomi, lenovo, baidu, m4399, vivo, qihoo, jiuyou, haoyou }
    }
}

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 不发奖励, 没有广告, 关闭 }

    public static class TJAds
    {
        public enum Tag { channel, gdt, ttad }

        public enum Place { BOTTOM }

        public class Param
        {
            public Place place;
            public Dictionary<EventType, Action> cbi = new Dictionary<EventType, Action>();
        }

        public static List<Tag> tags = Environment.GetEnvironmentVariable("TJ_ADS") == "off" ? new List<Tag>() : new List<Tag> { Tag.channel };

        public static void ShowBanner(Param param) { Console.WriteLine("Ad: banner " + param.place); }

        public static void ShowNormal(Param param) { Console.WriteLine("Ad: interstitial"); }

        public static void RemoveBanner() { Console.WriteLine("Ad: banner removed"); }

        /// <summary>The ad is watched to its end: the reward, then the close callback.</summary>
        public static void ShowReward(Param param)
        {
            Console.WriteLine("Ad: rewarded");
            Fire(param.cbi, EventType.发放奖励);
            Fire(param.cbi, EventType.关闭);
        }

        internal static void Fire(Dictionary<EventType, Action> cbi, EventType type)
        {
            if (cbi.TryGetValue(type, out var callback)) callback();
        }
    }

    public static class TJIap
    {
        public class Product
        {
            public float price;
            public string name, description;
        }

        public class Param
        {
            public Product product = new Product();
            public Dictionary<EventType, Action> cbi = new Dictionary<EventType, Action>();
        }

        /// <summary>Nothing is paid here: the no-reward callback fires.</summary>
        public static void Purchase(Param param)
        {
            Console.WriteLine("Purchase: " + param.product.name + " " + param.product.price + " unpaid");
            TJAds.Fire(param.cbi, EventType.不发奖励);
        }
    }

    public static class TJGsa
    {
        public class Param
        {
            public string id;
            public Dictionary<string, string> dic = new Dictionary<string, string>();
        }

        public static void Event(Param param)
        {
            Console.WriteLine("Event: " + param.id + " " + string.Join(",", param.dic.Values));
        }
    }
}
