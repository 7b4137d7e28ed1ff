/*
 * Tests the reward and grant helpers. Rewarded videos are dispatched by GlobalConstant.watchVideo,
 * CoinsAddition refreshes the money labels of open screens, and pack, mission, remove-ads and
 * unlock-all purchases change PlayerPrefs, game data and the AdMob banner. A garage with three
 * vehicles and four pack buttons, plus a video store screen showing money, are built so the grants
 * have screens to update.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : EngineTest
{
    /// <summary>
    /// Returns n new, active objects.
    /// </summary>
    static GameObject[] Objs(int n)
    {
        return Enumerable.Range(0, n).Select(i => new GameObject()).ToArray();
    }

    // the garage screen with three vehicles (car 1 needs two videos) and four packs
    static ObjectSelection Garage()
    {
        ObjectSelection os = Make<ObjectSelection>();
        GameObject g = os.gameObject;
        os.moneyText = Add<Text>(g);
        os.g_priceText = Add<Text>(g);
        os.soundManager = Add<SoundManger>(g);
        os.soundManager.tempSoundPlay = os.soundManager.handsUpsoundSource = Add<AudioSource>(g);
        os.spriteChanger.highlitedBgBtn = new[] { Add<Image>(g) };
        // One shared object serves as every scroll view and the pack panel, and another as the
        // buttons, so the garage has all its references filled.
        os.vehicle.scrollView = os.guns.scrollView = os.charaters.scrollView = os.packPannel = new GameObject();
        os.buyPannel = os.equippedButton = os.gobtn = os.unlockAllButton = new GameObject();
        os.vehicle.vehicleMesh = Objs(3);
        os.vehicle.Glow = Objs(3);
        os.vehicle.targetWatch = new[] { 0, 2, 2 };
        // All vehicles are free, so only the watch targets decide the unlocks.
        os.vehicle.vehicl_Price = new int[3];
        os.packInAppBtn = Objs(4);
        os.levelSelection = Add<LevelSelection>(g);
        // Ten levels, so the mission unlock below sets both modes to level 9.
        os.levelSelection.totalLevels = 10;
        g.SetActive(true);
        return os;
    }

    static WatchVideoStore VideoStore()
    {
        WatchVideoStore ws = Make<WatchVideoStore>();
        ws.money = Add<Text>(ws.gameObject);
        ws.gameObject.SetActive(true);
        return ws;
    }

    static int Coins()
    {
        return Data.Instance.GetCoins();
    }

    [Fact]
    public void J15_RewardedVideoRewardsGameOrStore()
    {
        // Selects vehicle 1, which needs two videos, so a store-side video is credited to it.
        Garage().VehicleSelectBtn(1);
        AdsIds ids = Make<AdsIds>();
        ids.unityAdsId = "u";
        ids.gameObject.SetActive(true);
        GlobalConstant.watchVideo = 5;
        // Reward type 5 in the game grants 500 coins and leaves vehicle 1's video count at 0.
        VideoAdsController.ShowRewardedAd();
        Engine.Step();
        Assert.Equal((500, 0), (Coins(), Data.Instance.GetTotalWatchVideoVehicle(1)));
        // When the video is watched from the store, no coins are added, and instead vehicle 1's
        // video count goes from 0 to 1.
        GlobalConstant.isStoreWatch = true;
        VideoAdsController.ShowRewardedAd();
        Engine.Step();
        Assert.Equal((500, 1), (Coins(), Data.Instance.GetTotalWatchVideoVehicle(1)));
    }

    [Fact]
    public void J18_CoinsAdditionRefreshesOpenScreens()
    {
        Data.Instance.SetCoins(250);
        // 250 + 100 gives 350 and sets the InAPP flag, with no screen open yet.
        InAppsData.CoinsAddition(100);
        Assert.Equal(350, Coins());
        Assert.True(GlobalConstant.InAPP);
        ObjectSelection os = Garage();
        GameUI ui = Make<GameUI>();
        ui.panels.money = Add<Text>(ui.gameObject);
        ui.gameObject.SetActive(true);
        WatchVideoStore ws = VideoStore();
        // Once the garage, game UI and video store are open, 50 more coins show as "400" on all
        // three money labels.
        InAppsData.CoinsAddition(50);
        Assert.Equal(new[] { "400", "400", "400" }, new[] { os.moneyText.text, ui.panels.money.text, ws.money.text });
    }

    [Fact]
    public void J18_RewardedAdWatchedByWatchVideo()
    {
        WatchVideoStore ws = VideoStore();
        Data.Instance.SetCoins(7);
        for (int v = 1; v <= 4; v++)
        {
            // Types 1 to 4 each raise their own watch-video counter to 1 and leave the coins, and
            // the "7" label, untouched.
            GlobalConstant.watchVideo = v;
            InAppsData.RewardedAdWatched();
        }
        Data d = Data.Instance;
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { d.GetWatchVideo1(), d.GetWatchVideo2(), d.GetWatchVideo3(), d.GetWatchVideo4() });
        Assert.Equal("7", ws.money.text);
        GlobalConstant.watchVideo = 5;
        // Type 5 adds 500 coins, giving 507, and mirrors the total into GlobalConstant.money.
        InAppsData.RewardedAdWatched();
        Assert.Equal((507, 507), (Coins(), GlobalConstant.money));
        // 6: ammo and back to play, 3 in the shooting mode, 30 elsewhere
        GlobalConstant.watchVideo = 6;
        foreach (int mode in new[] { 3, 1 })
        {
            GlobalConstant.Mode = mode;
            Time.timeScale = 0;
            GlobalConstant.isPause = true;
            InAppsData.RewardedAdWatched();
            // Each ammo reward unpauses the game and restores the time scale to 1. Mode 3 adds 3
            // and mode 1 adds 30, for a total of 33.
            Assert.Equal((1f, false), (Time.timeScale, GlobalConstant.isPause));
        }
        Assert.Equal(33, GlobalConstant.ammoCount);
        GlobalConstant.watchVideo = 7;
        // Type 7 changes none of the coins, the ammo or the first video counter.
        InAppsData.RewardedAdWatched();
        Assert.Equal((507, 33, 1), (Coins(), GlobalConstant.ammoCount, d.GetWatchVideo1()));
    }

    [Fact]
    public void J18_PurchaseGrants()
    {
        ObjectSelection os = Garage();
        // Pack index 1 sets pack 2 as owned, hides its button and sets money to 2000.
        InAppsData.Pack(1);
        Assert.True(Data.Instance.GetPack2() && !os.packInAppBtn[1].activeSelf);
        Assert.Equal(2000, GlobalConstant.money);
        InAppsData.UnlockAllMision();
        // The mission unlock sets its flag and unlocks both modes to totalLevels - 1 = 9.
        Assert.Equal((1, 9, 9), (PlayerPrefs.GetInt("unlockallMission"), Data.Instance.GetUnlockLevelModeChase(), Data.Instance.GetUnlockLevelModeShoot()));
        InAppsData.RemoveAdsPurchased();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        AdMob ad = Make<AdMob>();
        ad.gameObject.SetActive(true);
        Engine.Step();
        // unlock all after remove ads: AdMob made no banner, the trucks still come
        InAppsData.UnlockAllPurchased();
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseMonsterTruckList());
        // unlock all: no ads too, the banner goes
        PlayerPrefs.DeleteKey("RemoveAds");
        ad.SendMessage("Start");
        InAppsData.UnlockAllPurchased();
        BannerView banner = (BannerView)typeof(AdMob).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal((1, 1, true), (PlayerPrefs.GetInt("unlockall"), PlayerPrefs.GetInt("RemoveAds"), banner.destroyed));
    }
}
