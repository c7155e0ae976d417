// Stand-in for the TomatoJoy SDK (ads, billing, analytics, rating): no such service here. Calls print what they
// were asked; ads are on and a blank icon is ready (config values a test may change); billing always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();
    public void Setup() => Debug.Log("TJSDK Setup");
    public void RateGame(TomatoJoy.Rate.RateApp.Channel channel) => Debug.Log("TJSDK RateGame " + channel);
}

public static class TJAds
{
    public static bool freeAd = true;
    public static void ShowNormal() => Debug.Log("TJAds ShowNormal");
}

public static class TJApp
{
    /// <summary>Set by Quit; the host ends the program.</summary>
    public static bool quit;
    public static void Quit()
    {
        Debug.Log("TJApp Quit");
        quit = true;
    }
}

public static class TJCfg
{
    public enum ModuleType { hutui }
    public static bool adOpen = true;
    public static bool moduleOn = true;
    public static bool GetModuleState(ModuleType type) => moduleOn;
}

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic;
    }
    public static void Event(Param p) => Debug.Log("TJGsa " + p.id + " " + string.Join(",", p.dic));
}

public static class TJIap
{
    public class Param
    {
        public TJ.DM.Product product;
        public readonly Callbacks cbi = new Callbacks();
    }
    public class Callbacks
    {
        readonly Dictionary<TJ.DevKit.EventType, Delegate> calls = new Dictionary<TJ.DevKit.EventType, Delegate>();
        public void Add(TJ.DevKit.EventType type, Action call) => calls[type] = call;
        public void Add(TJ.DevKit.EventType type, Action<List<Param>> call) => calls[type] = call;
        internal void Invoke(TJ.DevKit.EventType type, params object[] args) => calls.GetValueOrDefault(type)?.DynamicInvoke(args);
    }
    /// <summary>Purchases paid but not finished: none, unless a test adds one.</summary>
    public static readonly List<Param> unfinished = new List<Param>();
    public static void Purchase(Param p)
    {
        Debug.Log("TJIap Purchase " + p.product?.id + ": unpaid");
        p.cbi.Invoke(TJ.DevKit.EventType.不发奖励);
    }
    public static void QueryAll(Param p) => p.cbi.Invoke(TJ.DevKit.EventType.结束, new List<Param>(unfinished));
    public static void Consume(Param p) => unfinished.Remove(p);
}

namespace TJ.DM
{
    public class Product
    {
        public readonly string id, name;
        public readonly int price;
        Product(int price)
        {
            id = name = "_coin" + price;
            this.price = price;
        }
        public static readonly Product _coin1 = new Product(1), _coin2 = new Product(2), _coin3 = new Product(3),
            _coin4 = new Product(4), _coin5 = new Product(5), _coin6 = new Product(6), _coin7 = new Product(7);
    }
}

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 不发奖励, 结束 }
    public static class TJDK
    {
        public static readonly string GO = "TJDK stand-in";
    }
}

namespace TomatoJoy.Rate
{
    public class RateApp
    {
        public enum Channel { other, huawei, oppo, vivo }
    }
}

namespace TomatoJoy.TJAndroid.TJMiniAd
{
    public enum ADTYPE { icon }
    public class TJDataItem
    {
        public Sprite iconSprite;
    }
    public class TJMain
    {
        public static readonly TJMain Instance = new TJMain();
        public bool iconReady = true;
        public bool isIconReady() => iconReady;
        public TJDataItem GetIconData() => new TJDataItem { iconSprite = new Sprite { name = "icon" } };
        public void ShowIconEvent() => Debug.Log("TJMain ShowIconEvent");
        public void FreshAdData(ADTYPE type) => Debug.Log("TJMain FreshAdData " + type);
        public void FreshIcon() => Debug.Log("TJMain FreshIcon");
        public void OpenIconUrl(TJDataItem item) => Debug.Log("TJMain OpenIconUrl " + item?.iconSprite.name);
    }
}
