// Stand-in for the Chartboost SDK (ChartboostSDK): a cached interstitial is available at its location
// until it is shown.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        MainMenuStart,
        MainMenuEnd,
        GameLoopEnd,
        Static
    }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        internal static int shown;

        /// <summary>
        /// Caches at once with no network and no delegate call, so hasInterstitial is true right
        /// after this call; the real SDK caches in the background.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                shown++;
            }
        }

        internal static void Reset()
        {
            cached.Clear();
            shown = 0;
        }
    }

    public static class CBSettings
    {
        internal static string appId, appSignature;

        public static void setAppId(string id, string signature)
        {
            appId = id;
            appSignature = signature;
        }

        internal static void Reset()
        {
            appId = appSignature = null;
        }
    }
}
