// The start: does the engine's part. It builds the first scene's start-up objects and then the garage of the menu
// scene, sets the fields a scene would set, presses what a player would and prints what the game's code computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every component is set up on an inactive object and switched on only after its fields are
/// filled. Answers from the store and ad services are queued for a later frame, so each press that
/// waits on one is followed by Engine.Step before its result is printed.
/// </summary>
static class Program
{
    // a scene object before the scene is switched on
    static T Obj<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // Deactivating before AddComponent holds back Awake, OnEnable and Start until
        // SetActive(true), so the caller can fill public fields first, as a scene file would.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static GameObject Go(string name) { return new GameObject(name); }
    static GameObject[] Gos(string name, int n) { return Enumerable.Range(0, n).Select(i => Go(name + i)).ToArray(); }
    static Text Label(string name) { return Go(name).AddComponent<Text>(); }

    static PurchaseID_Controller Product(string id, ProductType type, ItemType item)
    {
        return new PurchaseID_Controller { purchaseID = id, purchaseableType = type, itemType = item };
    }

    static void Say(string line) { Console.WriteLine("== " + line); }

    static void Main()
    {
        // Both scene names are registered before the first LoadScene by name; the second name is
        // loaded later for the garage.
        Engine.buildScenes.AddRange(new[] { "Splash", "Menu" });
        SceneManager.LoadScene("Splash");

        AdsIds ids = Obj<AdsIds>("AdsIds");
        ids.adAppId = "ca-app-pub-0000000000000000~0000000000";
        ids.adMobBanner = "ca-app-pub-0000000000000000/1111111111";
        ids.adMobInterstitial = "ca-app-pub-0000000000000000/2222222222";
        ids.unityAdsId = "1234567";
        ids.vungleId = "vungle-app";
        ids.vunglePlacementId = "REWARDED-0000";
        ids.applovinSdkKey = "applovin-key";
        // Three non-consumables and one consumable. The store in this program prices each product
        // by its type alone, so the three non-consumables carry the same localized price.
        ids.purchaseIDController = new[]
        {
            Product("ixnera_ets_removeads", ProductType.NonConsumable, ItemType.RemoveAds),
            Product("ixnera_ets_unlockall", ProductType.NonConsumable, ItemType.UnlockAll),
            Product("ixnera_ets_unlockmission", ProductType.NonConsumable, ItemType.UnlockAllMission),
            Product("ixnera_ets_cash1", ProductType.Consumable, ItemType.Cash),
        };
        MyIAPManager iap = Obj<MyIAPManager>("MyIAPManager");
        // Every start-up component is created inactive and none runs until the loop below switches
        // them on together, in this array order and then the sound manager.
        Component[] startUp = { ids, iap, Obj<AdMob>("AdMob"), Obj<InAppsData>("InAppsData"), Obj<VungleScript>("VungleScript"), Obj<Lovin>("Lovin") };
        SoundManger sound = Obj<SoundManger>("SoundManger");
        // The three AudioSources are attached and assigned before activation, so they are in place
        // before SoundManger's start-up code runs.
        sound.tempSoundPlay = sound.gameObject.AddComponent<AudioSource>();
        sound.sourcePlaying = sound.gameObject.AddComponent<AudioSource>();
        sound.handsUpsoundSource = sound.gameObject.AddComponent<AudioSource>();
        foreach (Component c in startUp.Append(sound)) c.gameObject.SetActive(true);

        // This is printed before any engine time passes, so the store's next-frame initialisation
        // has not run yet and the texts show whatever the static fields held at start.
        Say("store prices before it answers: " + MyIAPManager.removeAdsPriceText + " / " + MyIAPManager.unlockAllPriceText + " / " + MyIAPManager.unlockMissionPriceText);
        // Six seconds of engine time let the queued store and ad answers arrive and cover the
        // 5-second wait named in the cash message below.
        Engine.Run(6f);
        Say("store prices: remove ads " + MyIAPManager.removeAdsPriceText + ", unlock all " + MyIAPManager.unlockAllPriceText + ", unlock missions " + MyIAPManager.unlockMissionPriceText);
        Say("cash products after 5 s: " + string.Join(", ", iap.cashList.Select(p => p.purchaseID)));

        // the menu scene with its garage
        SceneManager.LoadScene("Menu");
        // GameObject.Find shows whether the store object survived the scene switch; it only finds
        // active objects.
        Say("scene " + SceneManager.GetActiveScene().name + ", kept: " + (GameObject.Find("MyIAPManager") != null));
        sound = Obj<SoundManger>("MenuSound");
        sound.tempSoundPlay = sound.gameObject.AddComponent<AudioSource>();
        sound.handsUpsoundSource = sound.gameObject.AddComponent<AudioSource>();

        AchievementItem row = Obj<AchievementItem>("AchievementRow");
        row.image = Go("Icon").AddComponent<Image>();
        row.progressSlider = Go("Bar").AddComponent<Image>();
        row.name = Label("Name");
        row.Description = Label("Description");
        row.rewardText = Label("Reward");
        row.claimBtn = Go("Claim");
        // The images and labels are parented under the row, as the claim button is next, so each
        // copy made from the row carries its own set.
        foreach (Component c in new Component[] { row.image, row.progressSlider, row.name, row.Description, row.rewardText })
            c.transform.SetParent(row.transform);
        row.claimBtn.transform.SetParent(row.transform);
        row.claimBtn.SetActive(false);
        AchievementManager achievements = Obj<AchievementManager>("Achievements");
        achievements.achivementPrefeb = Engine.Prefab(row.gameObject);
        achievements.Achievements = new[] { new Achievement { Name = "UNLOCK 2ND CAR", Description = "Buy a second car", RewardPoints = 250, TargetProgress = 1 } };
        achievements.notificationCircle = Go("Badge");
        achievements.notificationCircleText = Label("BadgeCount");
        achievements.achivementPannel = Go("AchievementPanel");

        ObjectSelection garage = Obj<ObjectSelection>("Garage");
        garage.spriteChanger.highlitedBgBtn = Enumerable.Range(0, 4).Select(i => Go("Tab" + i).AddComponent<Image>()).ToArray();
        garage.vehicle.vehicleType = ObjectSelection.VehicleType.Cars;
        garage.vehicle.vehicleMesh = Gos("Car", 3);
        garage.vehicle.Glow = Gos("CarGlow", 3);
        // Car 0 is free, car 1 costs 400 and car 2 costs 900. The Buy pressed on car 1 is tried
        // once before the watched video and once after it.
        garage.vehicle.vehicl_Price = new[] { 0, 400, 900 };
        garage.vehicle.targetWatch = new[] { 0, 3, 5 };
        garage.vehicle.scrollView = Go("CarScroll");
        garage.guns.gunsMesh = Gos("Gun", 1);
        garage.guns.Glow = Gos("GunGlow", 1);
        garage.guns.gun_Price = new[] { 0 };
        garage.guns.scrollView = Go("GunScroll");
        garage.charaters.charater_Mesh = Gos("Character", 1);
        garage.charaters.Glow = Gos("CharacterGlow", 1);
        garage.charaters.charater_Price = new[] { 0 };
        garage.charaters.scrollView = Go("CharacterScroll");
        garage.inAppCash.scrollView = Go("CashScroll");
        garage.errorPannel = Go("NotEnoughCoins");
        garage.errorPannel.SetActive(false);
        garage.soundManager = sound;
        garage.g_priceText = Label("Price");
        garage.pricePannel = Go("PricePanel");
        garage.buyPannel = Go("BuyPanel");
        garage.moneyText = Label("Coins");
        garage.equippedButton = Go("Equip");
        garage.gobtn = Go("Go");
        garage.packPannel = Go("Packs");
        garage.packInAppBtn = Gos("Pack", 4);
        garage.unlockAllButton = Go("UnlockAll");
        garage.levelSelection = Obj<LevelSelection>("Levels");
        // The menu components are switched on together once all fields are set, in this order; the
        // step after lets their frame run before the first print.
        foreach (Component c in new Component[] { sound, achievements, garage, garage.levelSelection }) c.gameObject.SetActive(true);
        Engine.Step();

        // Because this is a lambda, every call reads Data.Instance and the garage afresh and
        // prints the state after the latest press.
        Action show = () => Say("coins " + Data.Instance.GetCoins() + ", owned cars [" + string.Join(",", Data.Instance.GetPurchaseVehicleList())
            + "], selected car " + Data.Instance.GetSelectedVehicle() + ", price text \"" + garage.g_priceText.text + "\", error panel "
            + (garage.errorPannel.activeSelf ? "shown" : "hidden") + ", achievement " + Data.Instance.GetAchievementProgressData("UNLOCK 2ND CAR")
            + "/1 claim " + (achievements.achivementList[0].claimBtn.activeSelf ? "shown" : "hidden") + ", badge " + GlobalConstant.notificationCount);
        show();
        Say("press car 1");
        garage.VehicleSelectBtn(1);
        show();
        Say("press Buy");
        garage.Buy();
        show();
        Say("press watch video for 500 coins");
        garage.BtnWatchVideo();
        // A step after the video lets the ad answer queued for the next frame reach the game
        // before the coins are printed.
        Engine.Step();
        show();
        Say("press Buy");
        garage.Buy();
        Engine.Step();
        show();
        Say("press Equip");
        garage.Equipped();
        show();
        Say("press Remove Ads (the store answers unpaid)");
        // Main never sets UnityPurchasing.paid, so the store answers any purchase started here
        // with OnPurchaseFailed on the next frame; the step lets that answer run before the flag
        // is read.
        iap.RemoveAds();
        Engine.Step();
        Say("purchase declined: RemoveAds flag " + PlayerPrefs.GetInt("RemoveAds"));
    }
}
