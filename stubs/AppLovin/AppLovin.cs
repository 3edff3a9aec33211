// Stand-in for the AppLovin Unity plugin (global class AppLovin): ads are always ready; showing one sends the plugin's
// event strings to the listener object (SetUnityAdListener) through SendMessage("onAppLovinEventReceived", ...).
using UnityEngine;

public static class AppLovin
{
    private const string ListenerMethod = "onAppLovinEventReceived";
    private static string listenerName;

    public static void InitializeSdk() { }

    public static void SetSdkKey(string sdkKey) { }

    /// <summary>Names the GameObject that receives the ad events.</summary>
    public static void SetUnityAdListener(string gameObjectName)
    {
        listenerName = gameObjectName;
    }

    public static void PreloadInterstitial() { }
    public static void PreloadInterstitial(string zoneId) { }

    public static bool HasPreloadedInterstitial() { return true; }
    public static bool HasPreloadedInterstitial(string zoneId) { return true; }

    /// <summary>The interstitial shows and is closed.</summary>
    public static void ShowInterstitial()
    {
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void ShowInterstitial(string zoneId) { ShowInterstitial(); }

    public static void LoadRewardedInterstitial() { }
    public static void LoadRewardedInterstitial(string zoneId) { }

    public static bool IsIncentInterstitialReady() { return true; }
    public static bool IsIncentInterstitialReady(string zoneId) { return true; }

    /// <summary>The rewarded video plays, its reward is approved, and it is closed.</summary>
    public static void ShowRewardedInterstitial()
    {
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    public static void ShowRewardedInterstitial(string zoneId) { ShowRewardedInterstitial(); }

    private static void Send(string ev)
    {
        if (string.IsNullOrEmpty(listenerName)) return;
        var go = GameObject.Find(listenerName);
        if (go != null) go.SendMessage(ListenerMethod, ev, SendMessageOptions.DontRequireReceiver);
    }
}
