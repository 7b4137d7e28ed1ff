/*
 * Tests of the ad code: AdsIds hands ids and remote priorities to the ad classes, AdMob loads
 * banners and interstitials, AdsCaller shows one interstitial per screen in priority order,
 * ShowAds drives buttons and rewarded views, and Lovin and VungleScript react to SDK events. Net
 * builds an online scene where only the listed networks have an ad, Open shows a screen, and Shown
 * tallies each network's show count into letters; rewards are read back as coins from
 * Data.Instance. Flags, counters and priorities are static or in PlayerPrefs, so each test sets
 * what it needs before opening screens.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// sits on the AppLovin listener object and keeps what the SDK sends it
class LovinSpy : MonoBehaviour
{
    /// <summary>
    /// Raw event strings in arrival order: Shown counts DISPLAYEDINTER and VIDEOBEGAN as AppLovin
    /// shows, the reload test counts LOADFAILED.
    /// </summary>
    internal readonly List<string> ev = new List<string>();

    void onAppLovinEventReceived(string e)
    {
        ev.Add(e);
    }
}

public class AdsTests : EngineTest
{
    int vungle;
    /// <summary>
    /// Set only when Net includes L; Shown counts no AppLovin shows while it is null.
    /// </summary>
    LovinSpy spy;

    static LovinSpy AddLovin()
    {
        Lovin l = Make<Lovin>();
        // The spy joins the Lovin object before it is activated, so it hears every event from the
        // start.
        LovinSpy s = l.gameObject.AddComponent<LovinSpy>();
        l.gameObject.SetActive(true);
        return s;
    }

    // an online scene with the ad objects; `ready` = networks with an ad to give (Chartboost, AdMob, Unity, AppLovin, Vungle)
    void Net(string ready, params int[] priority)
    {
        // Slot i gets network priority[i]; with no priorities passed the keys stay unset.
        for (int i = 0; i < priority.Length; i++) RemoteSettings.values["AdPriority" + i] = priority[i];
        RemoteSettings.values["CB_promotion"] = ready.Contains('C');
        if (ready.Contains('C')) Chartboost.cacheInterstitial(CBLocation.GameLoopEnd);
        AdsIds ids = Make<AdsIds>();
        // An empty id leaves AdMob, and likewise Unity, with no ad to give.
        ids.adMobInterstitial = ready.Contains('A') ? "int" : "";
        ids.unityAdsId = ready.Contains('U') ? "unity" : "";
        ids.applovinSdkKey = "key";
        ids.vungleId = "vk";
        ids.vunglePlacementId = "P";
        ids.gameObject.SetActive(true);
        Make<AdMob>().gameObject.SetActive(true);
        // AppLovin and Vungle exist only when listed, so an unlisted one has nothing to show.
        if (ready.Contains('L')) spy = AddLovin();
        if (ready.Contains('V')) Make<VungleScript>().gameObject.SetActive(true);
        Vungle.onAdStartedEvent += p => vungle++;
        Engine.Run(0.1f);
    }

    // one letter per ad shown so far
    string Shown()
    {
        int lovin = spy == null ? 0 : spy.ev.FindAll(e => e == "DISPLAYEDINTER" || e == "VIDEOBEGAN").Count;
        // Letters come grouped in the fixed order C, A, U, L, V, so the string shows how many ads
        // each network gave, not the order they were shown in.
        return new string('C', Chartboost.shown) + new string('A', InterstitialAd.shown) + new string('U', Advertisement.shown)
            + new string('L', lovin) + new string('V', vungle);
    }

    static AdsCaller Open(AdsCaller.AdLocation loc)
    {
        AdsCaller c = Make<AdsCaller>();
        c.adLocation = loc;
        c.gameObject.SetActive(true);
        Engine.Run(0.1f);
        return c;
    }

    static T AdMobField<T>(string name)
    {
        return (T)typeof(AdMob).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    static int[] Priorities()
    {
        return new[] { AdsIds.AdPriority0, AdsIds.AdPriority1, AdsIds.AdPriority2, AdsIds.AdPriority3, AdsIds.AdPriority4 };
    }

    static int Coins()
    {
        return Data.Instance.GetCoins();
    }

    static void Say(GameObject lovin, string ev)
    {
        // SendMessage reaches every component on the object with this method, both Lovin and a
        // spy.
        lovin.SendMessage("onAppLovinEventReceived", ev);
    }

    [Fact]
    public void J11_AdsIdsHandsOutIdsAndPriorities()
    {
        // Only slots 0 and 4 come from the server; slots 1 to 3 keep their defaults, giving 3, 1,
        // 2, 3, 0.
        RemoteSettings.values["AdPriority0"] = 3;
        RemoteSettings.values["AdPriority4"] = 0;
        RemoteSettings.values["CB_promotion"] = true;
        PurchaseID_Controller[] table = new PurchaseID_Controller[1];
        AdsIds ids = Make<AdsIds>();
        ids.bannerPosition = BannerPosition.TopLeft;
        ids.bannerSize = BannerSize.Leaderboard;
        ids.adAppId = "app";
        ids.adMobBanner = "ban";
        ids.adMobInterstitial = "int";
        ids.vungleId = "vk";
        ids.vunglePlacementId = "vp";
        ids.applovinSdkKey = "lk";
        ids.mainPlistUrl = "url";
        ids.unityAdsId = "u";
        ids.purchaseIDController = table;
        ids.gameObject.SetActive(true);
        Assert.Equal(("app", "ban", "int", BannerPosition.TopLeft, BannerSize.Leaderboard),
            (AdMob.appId, AdMob.bannerID, AdMob.interstitialID, AdMob.bannerPosition, AdMob.bannerSize));
        Assert.Equal(("vk", "vp", "lk", "url", "u"), (VungleScript.key, VungleScript.vunglePlacementID, Lovin.sdkKey, GetSplashLink.mainServerUrl, Advertisement.gameId));
        Assert.Same(table, MyIAPManager.purchaseIDController);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", AdsIds.appId);
        Assert.Equal("market://details?id=com.example.game", AdsIds.reviewUrl);
        Assert.Equal(new[] { 3, 1, 2, 3, 0 }, Priorities());
        Assert.True(AdsIds.CB_Promotion);
        // offline the server is not asked: default order, no Chartboost
        Engine.internetReachability = NetworkReachability.NotReachable;
        // A new AdsIds resets the order to 0 to 4 even though RemoteSettings still holds 3 and 0.
        Make<AdsIds>().gameObject.SetActive(true);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Priorities());
        Assert.False(AdsIds.CB_Promotion);
    }

    [Fact]
    public void J12_AdMobBannerAndInterstitial()
    {
        AdMob.appId = "app";
        AdMob.bannerID = "ban";
        AdMob.interstitialID = "int";
        foreach (BannerPosition p in Enum.GetValues<BannerPosition>())
        {
            AdMob.bannerPosition = p;
            // Sizes cycle through five values with the position's number, e.g. 6 % 5 gives size 1.
            AdMob.bannerSize = (BannerSize)((int)p % 5);
            Make<AdMob>().gameObject.SetActive(true);
            Engine.Step();
            // Each new AdMob replaces the static banner with one at the current position and size.
            BannerView b = AdMobField<BannerView>("bannerView");
            Assert.Equal((p.ToString(), AdMob.bannerSize.ToString()), (b.position.ToString(), b.size.ToString()));
        }
        Assert.Equal("app", MobileAds.appId);
        Engine.Step();
        Assert.True(AdMob.IsInterstitialReady());
        InterstitialAd first = AdMobField<InterstitialAd>("interstitial");
        // Showing swaps the stored interstitial at once and again on the next frame; the show
        // count goes up by one and another ad is ready after a further frame.
        AdMob.ShowInterstitial();
        InterstitialAd second = AdMobField<InterstitialAd>("interstitial");
        Engine.Step();
        Assert.Equal(1, InterstitialAd.shown);
        Assert.NotSame(first, second);
        Assert.NotSame(second, AdMobField<InterstitialAd>("interstitial"));
        Engine.Step();
        Assert.True(AdMob.IsInterstitialReady());
        BannerView banner = AdMobField<BannerView>("bannerView");
        AdMob.HideBanner();
        AdMob.DestroyBanner();
        Assert.True(banner.hidden && banner.destroyed);
        // with RemoveAds nothing new is requested
        PlayerPrefs.SetInt("RemoveAds", 1);
        Make<AdMob>().gameObject.SetActive(true);
        Engine.Step();
        // No new banner was made, so the destroyed one is still stored.
        Assert.Same(banner, AdMobField<BannerView>("bannerView"));
    }

    [Fact]
    public void J13_InterstitialRulesPerScreen()
    {
        Net("AULV");
        // a fresh install: nothing before the first game end, which itself stays silent
        Open(AdsCaller.AdLocation.MainMenu);
        Open(AdsCaller.AdLocation.Selection);
        Open(AdsCaller.AdLocation.Pause);
        Open(AdsCaller.AdLocation.GameEnd);
        Assert.Equal("", Shown());
        // That first game end still sets AdsShow and adsCount to 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("AdsShow"), AdsIds.adsCount));
        // then each screen shows one: Chartboost is off, so AdMob (priority 1)
        Open(AdsCaller.AdLocation.GameEnd);
        Assert.Equal("A", Shown());
        Open(AdsCaller.AdLocation.Selection);
        Open(AdsCaller.AdLocation.Pause);
        Open(AdsCaller.AdLocation.MainMenu);
        Assert.Equal("AAAA", Shown());
        Assert.Equal(3, AdsIds.adsCount);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void J13_SilentOfflineOrWithRemoveAds(bool offline)
    {
        Net("CAULV");
        PlayerPrefs.SetInt("AdsShow", 1);
        // AdsShow and adsCount are set as after the first game end, so only being offline or
        // RemoveAds can hold the ads back.
        AdsIds.adsCount = 1;
        if (offline) Engine.internetReachability = NetworkReachability.NotReachable;
        else PlayerPrefs.SetInt("RemoveAds", 1);
        foreach (AdsCaller.AdLocation loc in Enum.GetValues<AdsCaller.AdLocation>()) Open(loc);
        Assert.Equal("", Shown());
        Assert.Equal(1, AdsIds.adsCount);
    }

    // server order Vungle, AppLovin, Unity, AdMob, Chartboost: the first one with an ad shows, none after the fifth
    [Theory]
    [InlineData("CAULV", "V")]
    [InlineData("CAUL", "L")]
    [InlineData("CAU", "U")]
    [InlineData("CA", "A")]
    [InlineData("C", "C")]
    [InlineData("", "")]
    public void J13_FallbackFollowsPriorities(string ready, string shown)
    {
        // Slot 0 is network 4 (Vungle) down to slot 4 = network 0 (Chartboost); e.g. with CAU,
        // Vungle and AppLovin have nothing, so Unity in slot 2 shows.
        Net(ready, 4, 3, 2, 1, 0);
        // AdsShow 1 skips the silent first game end.
        PlayerPrefs.SetInt("AdsShow", 1);
        Open(AdsCaller.AdLocation.GameEnd);
        Assert.Equal(shown, Shown());
    }

    [Fact]
    public void J13_ReopenedScreenStartsTheChainAgain()
    {
        Net("");
        PlayerPrefs.SetInt("AdsShow", 1);
        AdsCaller c = Open(AdsCaller.AdLocation.GameEnd);
        Assert.Equal("", Shown());
        // Unity gets an ad only after the first try; disabling and enabling the same caller runs
        // the chain again and now Unity shows.
        Advertisement.Initialize("unity", false);
        c.gameObject.SetActive(false);
        c.gameObject.SetActive(true);
        Assert.Equal("U", Shown());
    }

    [Fact]
    public void J14_AdButtons()
    {
        Net("AULV");
        GlobalConstant.watchVideo = 5;
        ShowAds ads = Make<ShowAds>();
        ads.simple = new GameObject();
        ads.rewarded = new GameObject();
        ads.gameObject.SetActive(true);
        Engine.Step();
        // Two calls leave one Chartboost show, the C in Shown, and an interstitial still cached at
        // MainMenuEnd.
        ads.ChartBoostMMEnd();
        ads.ChartBoostMMEnd();
        Assert.True(Chartboost.hasInterstitial(CBLocation.MainMenuEnd));
        ads.AdMobInterstitial();
        ads.ShowAppLovin();
        ads.ShowVungle();
        // While the Vungle plain ad runs, simpleAd and adShowing are set and volume is 0.
        Assert.True(VungleScript.simpleAd && AppController.adShowing && AudioListener.volume == 0);
        ads.ShowUnity();
        Assert.True(ads.simple.activeSelf && !ads.rewarded.activeSelf);
        Engine.Run(0.1f);
        Assert.Equal("CAULV", Shown());
        // After the ads finish the Vungle flag clears and the sound returns, unpaused at volume 1.
        Assert.False(VungleScript.simpleAd || AudioListener.pause);
        Assert.Equal(1, AudioListener.volume);
        // plain ads, a skipped or failed rewarded view grant nothing; a finished one does
        Assert.Equal(0, Coins());
        // HandleShowResult is private, so it is called by reflection; only Finished pays, 500
        // coins with watchVideo 5.
        MethodInfo result = typeof(ShowAds).GetMethod("HandleShowResult", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (ShowResult r in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished }) result.Invoke(ads, new object[] { r });
        Assert.Equal(500, Coins());
    }

    [Theory]
    [InlineData("ULV", "U")]
    [InlineData("LV", "L")]
    [InlineData("V", "V")]
    public void J14_RewardedOrderUnityAppLovinVungle(string ready, string shown)
    {
        Net(ready);
        GlobalConstant.watchVideo = 5;
        ShowAds ads = Make<ShowAds>();
        (ads.simple, ads.rewarded) = (new GameObject(), new GameObject());
        ads.gameObject.SetActive(true);
        // AdMob takes no part: Unity goes first, then AppLovin, then Vungle.
        ads.ShowRewardedAd();
        Engine.Run(0.1f);
        Assert.Equal((shown, 500), (Shown(), Coins()));
    }

    [Fact]
    public void J16_AppLovinEvents()
    {
        Net("L");
        Assert.Equal(("key", "Lovin"), (AppLovin.sdkKey, AppLovin.listener));
        Assert.True(AppLovin.IsIncentInterstitialReady() && AppLovin.HasPreloadedInterstitial());
        GameObject lo = spy.gameObject;
        // A shown interstitial mutes the sound and its hidden event restores it.
        Say(lo, "DISPLAYEDINTER");
        Assert.Equal(0, AudioListener.volume);
        Say(lo, "HIDDENINTER");
        Assert.Equal(1, AudioListener.volume);
        GlobalConstant.watchVideo = 5;
        // The rewarded show pays 500; the malformed approval that follows adds nothing.
        AppLovin.ShowRewardedInterstitial();
        Engine.Step();
        Say(lo, "REWARDAPPROVEDINFO|x|coins"); // unreadable amount: nothing more
        Assert.Equal(500, Coins());
        Engine.Step();
        Assert.True(AppLovin.IsIncentInterstitialReady());
        // offline every event is ignored
        Engine.internetReachability = NetworkReachability.NotReachable;
        Say(lo, "VIDEOBEGAN");
        Say(lo, "REWARDAPPROVEDINFO|1|coins");
        // Neither the video start nor the readable reward changes volume or coins.
        Assert.Equal((1f, 500), (AudioListener.volume, Coins()));
    }

    [Fact]
    public void J16_ReloadsStopAfter100FailuresOutsideTheMenu()
    {
        // The reload limit of 100 holds outside the menu; scene 1, Menu, is loaded later.
        Engine.buildScenes = new List<string> { "Intro", "Menu" };
        LovinSpy s = AddLovin();
        Func<int> failed = () => s.ev.FindAll(e => e == "LOADFAILED").Count;
        Engine.Run(3);
        // The count is exactly 102 after 3 s, so retrying stopped at the limit.
        Assert.Equal(2 + 100, failed());
        SceneManager.LoadScene(1);
        // In the menu one failure sent by hand sets retrying going again: 102 + 1 + 50 = 153 after
        // one more second.
        Say(s.gameObject, "LOADFAILED");
        Engine.Run(1);
        Assert.Equal(2 + 100 + 1 + 50, failed());
    }

    [Fact]
    public void J17_VungleRewardedView()
    {
        Net("V");
        Assert.Equal("vk", Vungle.appId);
        Assert.True(Vungle.isAdvertAvailable("P"));
        GlobalConstant.watchVideo = 5;
        VungleScript.rewardedAd = VungleScript.simpleAd = AppController.adShowing = true;
        AudioListener.volume = 0;
        Vungle.playAd("P");
        // Finishing pays 500, clears all three flags and restores volume 1.
        Engine.Step();
        Assert.Equal(500, Coins());
        Assert.False(VungleScript.rewardedAd || VungleScript.simpleAd || AppController.adShowing);
        Assert.Equal(1, AudioListener.volume);
        // disabled, it no longer listens
        VungleScript vs = UnityEngine.Object.FindObjectOfType<VungleScript>();
        // Disabled, the finished ad pays nothing; enabled again it pays, 1000 in all.
        vs.enabled = false;
        VungleScript.rewardedAd = true;
        Vungle.playAd("P");
        Engine.Step();
        Assert.Equal(500, Coins());
        vs.enabled = true;
        Vungle.playAd("P");
        Engine.Step();
        Assert.Equal(1000, Coins());
    }
}
