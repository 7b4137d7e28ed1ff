/*
 * Drives the garage screen (ObjectSelection) through browsing, buying, equipping, video unlocks
 * and in-app packs, and checks both what is on screen and what is saved in Data.Instance. Garage()
 * builds a fully wired garage for one vehicle type with fixed price and video-target tables, so
 * every expected number can be traced to those tables. Achievements() adds the single achievement
 * that a second car advances. Each test seeds Data.Instance before calling Garage(), because the
 * garage reads coins and owned lists while it starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using VT = ObjectSelection.VehicleType;

public class GarageTests : EngineTest
{
    /// <summary>
    /// Builds n bare objects, all set active or inactive by on; they serve as the meshes, glows,
    /// buttons and panels that the garage toggles.
    /// </summary>
    internal static GameObject[] Gos(int n, bool on = true)
    {
        GameObject[] a = Enumerable.Range(0, n).Select(i => new GameObject()).ToArray();
        foreach (GameObject o in a) o.SetActive(on);
        return a;
    }

    /// <summary>
    /// Returns a started sound manager whose temporary and hands-up sources are one AudioSource,
    /// with a one-sample click clip, so button handlers that play the click have a clip and a
    /// source.
    /// </summary>
    internal static SoundManger Sound()
    {
        SoundManger m = Make<SoundManger>();
        m.tempSoundPlay = m.handsUpsoundSource = m.gameObject.AddComponent<AudioSource>();
        m.S_btnclick = AudioClip.Create("click", 1, 1, 1, false);
        m.gameObject.SetActive(true);
        return m;
    }

    // the garage scene as loaded: three items per tab (item 0 free), two cash packs, four pack offers
    static ObjectSelection Garage(VT type = VT.Cars)
    {
        // The price and targetWatch arrays are indexed by item: vehicle 2 costs 800 and needs 2
        // finished videos, while guns 1 and 2 and characters 1 and 2 each need one.
        ObjectSelection s = Make<ObjectSelection>();
        GameObject g = s.gameObject;
        s.moneyText = Add<Text>(g);
        s.g_priceText = Add<Text>(g);
        // The character tab lights highlight image 2 and clears image 0, as J19 checks.
        s.spriteChanger = new ObjectSelection.SpriteChnage { highlitedBgBtn = Gos(4).Select(o => o.AddComponent<Image>()).ToArray() };
        s.vehicle = new ObjectSelection.Vehicle { vehicleType = type, vehicleMesh = Gos(3), Glow = Gos(3), vehicl_Price = new[] { 0, 300, 800 }, targetWatch = new[] { 0, 0, 2 }, scrollView = Off() };
        s.guns = new ObjectSelection.Guns { gunsMesh = Gos(3), Glow = Gos(3), gun_Price = new[] { 0, 200, 400 }, targetWatch = new[] { 0, 1, 1 }, scrollView = Off() };
        s.charaters = new ObjectSelection.Charaters { charater_Mesh = Gos(3), Glow = Gos(3), charater_Price = new[] { 0, 250, 500 }, targetWatch = new[] { 0, 1, 1 }, scrollView = Off() };
        s.inAppCash = new ObjectSelection.InAppMoney { cashModel = Gos(2), Glow = Gos(2), cash_Price = new[] { 1f, 5f }, scrollView = Off() };
        (s.errorPannel, s.buyPannel, s.equippedButton, s.gobtn, s.packPannel) = (Off(), Off(), Off(), Off(), Off());
        (s.pricePannel, s.unlockAllButton, s.packInAppBtn) = (Gos(1)[0], Gos(1)[0], Gos(4));
        s.soundManager = Sound();
        // A bare object named MyIAPManager is placed in the scene before the garage is activated.
        new GameObject("MyIAPManager");
        g.SetActive(true);
        // One frame lets the newly active garage finish its start-up, so callers see the initial
        // money text, price label and tab.
        Engine.Step();
        return s;
    }

    // the achievement list with the one the garage feeds
    static void Achievements()
    {
        // The row doubles as achivementPrefeb and carries the name, description, reward, image,
        // slider and claim-button fields.
        AchievementManager m = Make<AchievementManager>();
        AchievementItem row = Make<AchievementItem>("row");
        GameObject r = row.gameObject;
        (row.name, row.Description, row.rewardText, row.image, row.progressSlider, row.claimBtn) = (Add<Text>(r), Add<Text>(r), Add<Text>(r), Add<Image>(r), Add<Image>(r), Off());
        // With TargetProgress 1, a single qualifying purchase completes the achievement; J20
        // expects progress 1 and one notification after car 1 is bought.
        m.Achievements = new[] { new Achievement { Name = "UNLOCK 2ND CAR", TargetProgress = 1 } };
        (m.achivementPrefeb, m.notificationCircle, m.notificationCircleText) = (r, Off(), Add<Text>(m.gameObject));
        m.gameObject.SetActive(true);
    }

    [Fact]
    public void J19_BrowsingShowsTheItemWithItsPriceOrStateAndButtons()
    {
        // Seeded state: 1000 coins, characters 0 and 1 owned, and pack 3 already bought, so its
        // offer button (packInAppBtn[2]) starts hidden while packInAppBtn[0] shows.
        Data.Instance.SetCoins(1000);
        Data.Instance.SetPurchaseCharacterList(new[] { 0, 1 });
        Data.Instance.SetPack3(true);
        ObjectSelection s = Garage();
        Assert.Equal("1000", s.moneyText.text);
        // Car 0 is the default selection, so the price label reads Selected instead of a price.
        Assert.Equal("Selected", s.g_priceText.text);
        Assert.True(s.gobtn.activeSelf && s.vehicle.vehicleMesh[0].activeSelf && s.vehicle.scrollView.activeSelf && s.packInAppBtn[0].activeSelf);
        Assert.False(s.packInAppBtn[2].activeSelf);

        // Car 2 is not owned, so the label shows its price of 800 from vehicl_Price, the buy panel
        // opens, and car 0's mesh and glow are switched off.
        s.VehicleSelectBtn(2);
        Assert.Equal("800", s.g_priceText.text);
        Assert.True(s.buyPannel.activeSelf && s.vehicle.vehicleMesh[2].activeSelf && s.vehicle.Glow[2].activeSelf);
        Assert.False(s.gobtn.activeSelf || s.equippedButton.activeSelf || s.vehicle.vehicleMesh[0].activeSelf || s.vehicle.Glow[0].activeSelf);

        s.BtnClick("btnCharacter");
        // Character 1 is owned but not equipped, so the label reads Unlocked and the equip button
        // replaces the buy panel; the car tab's mesh and scroll view are hidden.
        s.CharaterSelectBtn(1);
        Assert.Equal("Unlocked", s.g_priceText.text);
        Assert.True(s.equippedButton.activeSelf && s.charaters.charater_Mesh[1].activeSelf && s.charaters.scrollView.activeSelf && s.spriteChanger.highlitedBgBtn[2].enabled);
        Assert.False(s.buyPannel.activeSelf || s.vehicle.vehicleMesh[2].activeSelf || s.vehicle.scrollView.activeSelf || s.spriteChanger.highlitedBgBtn[0].enabled);

        s.BtnClick("btnGuns");
        // Gun 2 is not owned, so gun_Price[2] (400) appears.
        s.GunSelectBtn(2);
        Assert.Equal("400", s.g_priceText.text);
        Assert.True(s.guns.gunsMesh[2].activeSelf && s.guns.scrollView.activeSelf);
        Assert.False(s.charaters.charater_Mesh[1].activeSelf);

        s.BtnClick("btnInAppCash");
        // The cash tab shows cash_Price[0] with a dollar sign; 1f prints as $1.
        Assert.Equal("$1", s.g_priceText.text);
        Assert.True(s.inAppCash.cashModel[0].activeSelf && s.inAppCash.scrollView.activeSelf);

        s.BtnClick("btnInAppPack");
        // The pack tab swaps the price and buy panels for the pack panel.
        Assert.True(s.packPannel.activeSelf);
        Assert.False(s.pricePannel.activeSelf || s.buyPannel.activeSelf);
    }

    [Fact]
    public void J20_BuyingTakesThePriceOwnsTheItemAndCountsTheSecondCar()
    {
        // 1100 coins cover car 1 and then car 2: 1100 − 300 = 800, then 800 − 800 = 0.
        Data.Instance.SetCoins(1100);
        // The achievement list exists before any purchase, so buying can advance it.
        Achievements();
        ObjectSelection s = Garage();
        s.VehicleSelectBtn(1);
        s.Buy();
        Assert.Equal(800, Data.Instance.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseVehicleList());
        Assert.Equal("Unlocked", s.g_priceText.text);
        Assert.True(s.equippedButton.activeSelf);
        Assert.False(s.buyPannel.activeSelf);
        // Buying the second car brings UNLOCK 2ND CAR to its target of 1 and raises the
        // notification count to 1.
        Assert.Equal(1, Data.Instance.GetAchievementProgressData("UNLOCK 2ND CAR"));
        Assert.Equal(1, GlobalConstant.notificationCount);

        s.VehicleSelectBtn(2);
        s.Buy();
        Engine.Step();
        Assert.Equal("0", s.moneyText.text);
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseVehicleList());
        // A third car leaves the achievement progress at 1.
        Assert.Equal(1, Data.Instance.GetAchievementProgressData("UNLOCK 2ND CAR"));
    }

    [Fact]
    public void BuyingFillsTheOpenTabsListAndTooFewCoinsShowTheErrorPanelInEveryTab()
    {
        // 450 coins buy the monster truck at index 1 (300), leaving 150, which is below every
        // non-free price in the garage (200, 250, 300, 400, 500, 800).
        Data.Instance.SetCoins(450);
        ObjectSelection s = Garage(VT.MonsterTruck);
        s.VehicleSelectBtn(1);
        s.Buy();
        // The purchase lands in the monster-truck list, chosen by the garage's vehicle type, while
        // the car list keeps only the free car 0.
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseMonsterTruckList());
        Assert.Equal(new[] { 0 }, Data.Instance.GetPurchaseVehicleList());
        // Each attempt calls ok() first, then selects an item priced above 150 and tries to buy
        // it; the error panel must show in the car, gun and character tabs alike.
        void Refused(System.Action select)
        {
            s.ok();
            select();
            s.Buy();
            Assert.True(s.errorPannel.activeSelf);
        }
        Refused(() => s.VehicleSelectBtn(2));
        s.BtnClick("btnGuns");
        Refused(() => s.GunSelectBtn(2));
        s.BtnClick("btnCharacter");
        Refused(() => s.CharaterSelectBtn(2));
        // The refused attempts charge nothing and add nothing: coins stay at 150 and every list is
        // unchanged.
        Assert.Equal(150, Data.Instance.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseMonsterTruckList());
        Assert.Equal(new[] { 0 }, Data.Instance.GetPurchaseGunsList());
        Assert.Equal(new[] { 0 }, Data.Instance.GetPurchaseCharacterList());
    }

    [Fact]
    public void J21_EquipSavesTheSelectionOfTheOpenTab()
    {
        // Truck 2 and gun 1 are owned but not equipped, so each shows as Unlocked until it is
        // equipped.
        Data.Instance.SetPurchaseMonsterTruckList(new[] { 0, 2 });
        Data.Instance.SetPurchaseGunsList(new[] { 0, 1 });
        ObjectSelection s = Garage(VT.MonsterTruck);
        s.VehicleSelectBtn(2);
        Assert.Equal("Unlocked", s.g_priceText.text);
        // Equipping writes the selection for the garage's own type: the monster-truck choice
        // becomes 2 while the car choice stays 0.
        s.Equipped();
        Assert.Equal("Selected", s.g_priceText.text);
        Assert.True(s.gobtn.activeSelf);
        Assert.False(s.equippedButton.activeSelf);
        Assert.Equal(2, Data.Instance.GetSelectedVehicleMonster());
        Assert.Equal(0, Data.Instance.GetSelectedVehicle());

        s.BtnClick("btnGuns");
        s.GunSelectBtn(1);
        s.Equipped();
        Assert.Equal(1, Data.Instance.GetSelectedGun());
        // Returning to the vehicle tab shows the equipped truck 2 rather than item 0.
        s.BtnClick("btnCar");
        Assert.True(s.vehicle.vehicleMesh[2].activeSelf && !s.vehicle.vehicleMesh[0].activeSelf);
        // After the garage is deactivated and reactivated, the saved truck 2 is shown again and
        // labelled Selected.
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        Assert.True(s.vehicle.vehicleMesh[2].activeSelf);
        Assert.Equal("Selected", s.g_priceText.text);
    }

    [Theory]
    [InlineData(VT.Cars)]
    [InlineData(VT.MonsterTruck)]
    [InlineData(VT.FunnyVehicle)]
    public void J22_FinishedVideosUnlockTheItemExactlyAtTheTarget(VT type)
    {
        // Picks the owned-list getter that matches the vehicle type under test, so one body checks
        // cars, monster trucks and funny vehicles.
        System.Func<int[]> owned = type == VT.Cars ? Data.Instance.GetPurchaseVehicleList
            : type == VT.MonsterTruck ? Data.Instance.GetPurchaseMonsterTruckList : Data.Instance.GetPurchaseFunnyVehicleList;
        Advertisement.Initialize("game", false);
        ObjectSelection s = Garage(type);
        s.VehicleSelectBtn(2);
        // With no network, asking for a video shows the error panel and records no view for
        // vehicle 2.
        Engine.internetReachability = NetworkReachability.NotReachable;
        s.WatchVideoBtn();
        Engine.Step();
        Assert.True(s.errorPannel.activeSelf);
        Assert.Equal(0, Data.Instance.GetTotalWatchVideoVehicle(2));

        Engine.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // Vehicle 2 has targetWatch 2. After view 1 it is still locked with the buy panel open.
        // View 2 adds it to the owned list and closes the panel. View 3 is still counted (3) but
        // does not add it a second time.
        for (int n = 1; n <= 3; n++)
        {
            s.WatchVideoBtn();
            Engine.Step();
            Assert.Equal(n, Data.Instance.GetTotalWatchVideoVehicle(2));
            Assert.Equal(n < 2 ? new[] { 0 } : new[] { 0, 2 }, owned());
            Assert.Equal(n < 2, s.buyPannel.activeSelf);
        }

        // Unity Ads without a video: Vungle, then AppLovin serve the guns' views
        Advertisement.Initialize(null, false);
        (VungleScript.key, VungleScript.vunglePlacementID) = ("K", "P");
        // The static key and placement are set before the Vungle object is activated;
        // Engine.Run(0.1f) lets it start before a gun video is requested.
        Make<VungleScript>().gameObject.SetActive(true);
        Engine.Run(0.1f);
        s.BtnClick("btnGuns");
        s.GunSelectBtn(1);
        // Gun 1 has targetWatch 1, so one served video unlocks it.
        s.WatchVideoBtn();
        Engine.Step();
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseGunsList());
        Lovin.sdkKey = "key";
        // AppLovin is started the same way, after its static sdkKey is set; gun 2, also with
        // target 1, unlocks on one view.
        Make<Lovin>().gameObject.SetActive(true);
        Engine.Run(0.1f);
        s.GunSelectBtn(2);
        s.WatchVideoBtn();
        Engine.Step();
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseGunsList());
        s.BtnClick("btnCharacter");
        // Character 2 also needs one view, so the list grows from the free character 0 to 0 and 2.
        s.CharaterSelectBtn(2);
        s.WatchVideoBtn();
        Engine.Step();
        Assert.Equal(new[] { 0, 2 }, Data.Instance.GetPurchaseCharacterList());
    }

    [Fact]
    public void J23_PacksAndUnlockAllGrantTheirItems()
    {
        // Starts from the defaults, in which only item 0 of each kind is owned.
        ObjectSelection s = Garage();
        // Pack index 1 grants car 1 and all characters and guns, sets the pack 2 flag, and hides
        // its offer button at packInAppBtn[1]; after a frame the money label shows 2000.
        InAppsData.Pack(1);
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseVehicleList());
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseCharacterList());
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseGunsList());
        Assert.True(Data.Instance.GetPack2());
        Assert.False(s.packInAppBtn[1].activeSelf);
        Engine.Step();
        Assert.Equal("2000", s.moneyText.text);
        // Pack index 0 leaves the car list at 0 and 1 with no duplicate and raises the coins from
        // 2000 to 3000.
        InAppsData.Pack(0);
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseVehicleList());
        Assert.Equal(3000, Data.Instance.GetCoins());

        // Each unlock-all call fills the list of its own vehicle type; afterwards the price label
        // reads Unlocked and the unlock-all button is hidden.
        s.UnlockAllCars();
        s.UnlockAllMonsterTruck();
        s.UnlockAllFunnVehicle();
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseVehicleList());
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseMonsterTruckList());
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseFunnyVehicleList());
        Assert.Equal("Unlocked", s.g_priceText.text);
        Assert.False(s.unlockAllButton.activeSelf);
    }
}
