// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), playing a device with the network reachable:
// a load answers on the next frame (failed for an empty unit id); a shown interstitial is used up.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        Banner,
        SmartBanner,
        MediumRectangle,
        IABBanner,
        Leaderboard
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public static class MobileAds
    {
        internal static string appId;

        public static void Initialize(string id)
        {
            appId = id;
        }

        internal static void Reset()
        {
            appId = null;
            InterstitialAd.shown = 0;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here; in the real SDK the builder adds it, so that device
            /// gets test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; internal set; }
    }

    public abstract class AdView
    {
        internal readonly string adUnitId;
        internal bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        internal AdView(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            UnityEngine.Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                    return;
                }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Opening and closing come one right after the other with no ad on screen; the real SDK
        /// raises OnAdClosed only when the user dismisses the ad.
        /// </summary>
        internal void Open()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdView
    {
        internal readonly AdSize size;
        internal readonly AdPosition position;
        internal bool hidden, destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
            this.size = size;
            this.position = position;
        }

        public void Hide()
        {
            hidden = true;
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class InterstitialAd : AdView
    {
        internal static int shown;

        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            shown++;
            UnityEngine.Engine.Later(Open);
        }
    }
}
