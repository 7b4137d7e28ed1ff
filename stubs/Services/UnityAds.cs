// Stand-in for Unity Ads (UnityEngine.Advertisements), playing a device with the network reachable:
// ready once initialised with a game id; a shown ad is watched to the end and reported on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static string gameId;
        internal static int shown;

        public static void Initialize(string id, bool testMode)
        {
            gameId = id;
        }

        public static bool IsReady()
        {
            return !string.IsNullOrEmpty(gameId);
        }

        public static bool IsReady(string placementId)
        {
            return IsReady();
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
            if (result == ShowResult.Finished)
            {
                shown++;
            }
            Engine.Later(() => options?.resultCallback?.Invoke(result));
        }

        internal static void Reset()
        {
            gameId = null;
            shown = 0;
        }
    }
}
