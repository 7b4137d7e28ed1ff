// Stand-in for the AppLovin Unity plugin (global AppLovin), playing a device with the network reachable:
// ads load once the SDK is initialised with a key, and every event reaches the listener object on the next
// frame through SendMessage("onAppLovinEventReceived", text).
using UnityEngine;

public static class AppLovin
{
    /// <summary>
    /// The reward is always 1 coins here, granted in the same frame as the video starts; in the
    /// real plugin the reward follows the user actually watching the video.
    /// </summary>
    internal const string RewardAmount = "1", RewardCurrency = "coins";
    internal static string sdkKey, listener;
    internal static bool initialized, interstitial, rewarded, banner;

    public static void SetSdkKey(string key)
    {
        sdkKey = key;
    }

    public static void InitializeSdk()
    {
        initialized = true;
    }

    public static void SetUnityAdListener(string objectName)
    {
        listener = objectName;
    }

    static bool CanLoad()
    {
        return initialized && !string.IsNullOrEmpty(sdkKey);
    }

    static void Report(string ev)
    {
        if (listener != null)
        {
            GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
        }
    }

    public static void PreloadInterstitial()
    {
        Engine.Later(() =>
        {
            interstitial = CanLoad();
            Report(interstitial ? "LOADEDINTER" : "LOADFAILED");
        });
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitial;
    }

    public static void ShowInterstitial()
    {
        bool ready = interstitial;
        interstitial = false;
        Engine.Later(() =>
        {
            if (!ready)
            {
                Report("LOADFAILED");
                return;
            }
            Report("DISPLAYEDINTER");
            Report("HIDDENINTER");
        });
    }

    public static void LoadRewardedInterstitial()
    {
        Engine.Later(() =>
        {
            rewarded = CanLoad();
            if (!rewarded)
            {
                Report("LOADFAILED");
            }
        });
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewarded;
    }

    public static void ShowRewardedInterstitial()
    {
        bool ready = rewarded;
        rewarded = false;
        Engine.Later(() =>
        {
            if (!ready)
            {
                Report("LOADFAILED");
                return;
            }
            Report("VIDEOBEGAN");
            Report("REWARDAPPROVEDINFO|" + RewardAmount + "|" + RewardCurrency);
            Report("VIDEOSTOPPED");
        });
    }

    /// <summary>
    /// x and y are ignored and nothing is drawn; only a flag is set. The real plugin shows a banner
    /// at that position.
    /// </summary>
    public static void ShowAd(float x, float y)
    {
        banner = CanLoad();
    }

    public static void HideAd()
    {
        banner = false;
    }

    internal static void Reset()
    {
        sdkKey = listener = null;
        initialized = interstitial = rewarded = banner = false;
    }
}
