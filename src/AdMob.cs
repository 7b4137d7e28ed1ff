/*
 * Wraps the Google Mobile Ads banner and interstitial behind static members so any script can
 * reach them. The static IDs, banner size and banner position are assigned from outside, in
 * AdsIds.Awake, and Start turns the project's BannerPosition and BannerSize values into the SDK's
 * AdPosition and AdSize, keeps the object across scene loads, and requests both ads unless the
 * RemoveAds preference is set. IsInterstitialReady and ShowInterstitial keep an interstitial
 * loading in the background; the event handlers print to the log, and the interstitial close
 * handler also starts a new load.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdMob : MonoBehaviour
{
    static BannerView bannerView; //shows ads size
    static InterstitialAd interstitial;
    public static string bannerID;
    public static string interstitialID;
    public static string appId;
    public static BannerSize bannerSize;
    public static BannerPosition bannerPosition;
    static AdSize adSize;
    static AdPosition adPosition;
    static int count;
    public static string OutputMessage { set { outputMessage = value; } }
    static string outputMessage = string.Empty;
    // Use this for initialization
    void Start()
    {
        // Initialization is skipped when no app ID was assigned; the object is still kept and the
        // ads still requested.
        if (appId != null)
        {
            MobileAds.Initialize(appId);
        }
        // The object survives scene loads, so its Start and the requests it makes run once for the
        // object's lifetime.
        DontDestroyOnLoad(gameObject);
        // A value outside the listed cases leaves adPosition as it was, which is the enum's
        // default value on first run.
        switch (bannerPosition)
        {
            case BannerPosition.Bottom: adPosition = AdPosition.Bottom;
                break;
            case BannerPosition.Top: adPosition = AdPosition.Top;
                break;
            case BannerPosition.TopLeft: adPosition = AdPosition.TopLeft;
                break;
            case BannerPosition.TopRight: adPosition = AdPosition.TopRight;
                break;
            case BannerPosition.BottomLeft: adPosition = AdPosition.BottomLeft;
                break;
            case BannerPosition.BottomRight: adPosition = AdPosition.BottomRight;
                break;
            case BannerPosition.Center: adPosition = AdPosition.Center;
                break;
        }


        // An unlisted size leaves adSize unchanged, which is null if it was never set.
        switch (bannerSize)
        {
            case BannerSize.Banner: adSize = AdSize.Banner;
                break;
            case BannerSize.SmartBanner: adSize = AdSize.SmartBanner;
                break;
            case BannerSize.MediumRectangle: adSize = AdSize.MediumRectangle;
                break;
            case BannerSize.IABBanner: adSize = AdSize.IABBanner;
                break;
            case BannerSize.Leaderboard: adSize = AdSize.Leaderboard;
                break;
        }

        // GetInt returns 0 when the key is missing, so ads are requested until RemoveAds is stored
        // as nonzero.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)  //Request Add when user dod not remove Add
        {
            RequestBanner();
            RequestInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    public static void RequestBanner()
    {
        //banner for AdMob
        string adUnitId = bannerID;
        // Each call creates a new BannerView and overwrites the static reference; HideBanner and
        // DestroyBanner act on the latest one only.
        bannerView = new BannerView(adUnitId, adSize, adPosition);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Loading is asynchronous; the outcome arrives through the handlers registered above.
        bannerView.LoadAd(createAdRequest());
    }
    static void RequestInterstitial()
    {
        string adUnitId = interstitialID;

        // Replaces the static interstitial, so IsLoaded and Show always refer to the most recent
        // request.
        interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }
    //---------------------Methods that should be called for Admob AD----------------------//

    static AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .Build();
    }

   
    //Intersitial Methods
    
    public static bool IsInterstitialReady()
    {
        // Needs a prior RequestInterstitial: with RemoveAds set, Start makes none, so interstitial
        // is null and the call throws, which AdsCaller's try blocks log. When the current ad has
        // not loaded, a fresh request starts so a later check may succeed.
        if (interstitial.IsLoaded())
            return true;
        else
        {
            RequestInterstitial();
            return false;
        }
    }
    public static void ShowInterstitial()
    {
        // A new request starts right after showing, and HandleInterstitialClosed starts another
        // when the ad is dismissed.
        interstitial.Show();
        RequestInterstitial();  
    }

 
    //Banner
    public static void HideBanner()
    {
        // Hide and Destroy act on the banner from the most recent RequestBanner and need one to
        // exist.
        bannerView.Hide();

    }
    public static void DestroyBanner()
    {
        bannerView.Destroy();
    }

    //All HANDLERS of Admob Ads

    private static void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    private static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // args.Message carries the SDK's reason for the failed load; it is only printed.
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    private static void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    private static void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    private static void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    private static void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    private static void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    private static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    private static void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    private static void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    private static void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Starts loading the next interstitial as soon as one is dismissed.
        RequestInterstitial();
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    private static void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }



}
