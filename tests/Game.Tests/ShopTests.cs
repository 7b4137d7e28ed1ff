/*
 * Covers the gun store, the in-game store and the car showroom by spending coins through
 * Data.Instance and checking balances, owned lists, ammo and which panels are shown. The
 * constructor creates one active GameUI whose money label the shops refresh. Three builders wire a
 * shop with price tables, activate it and step once so its startup has run. Prices are chosen so
 * the worked sums are easy to trace, and one test funds every shop with too little for the same
 * 300-coin item.
 */
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static GarageTests;

public class ShopTests : EngineTest
{
    /// <summary>
    /// Shared money display; tests read its text to confirm that a purchase refreshed the HUD.
    /// </summary>
    readonly GameUI ui;

    public ShopTests()
    {
        Sound();
        ui = Make<GameUI>();
        ui.panels = new GameUI.Panels { money = Add<Text>(ui.gameObject) };
        // Activated only after panels.money is set, so its startup sees the label.
        ui.gameObject.SetActive(true);
    }

    // gun shop: guns 0-4, ammo packs 5-7
    static Store GunShop()
    {
        Store s = Make<Store>();
        GameObject g = s.gameObject;
        // Eight items with matching positions, names "0" to "7" and prices: indices 0-4 are guns
        // and 5-7 are ammo packs.
        s.Items = Gos(8);
        s.ItemsPos = Gos(8).Select(o => o.transform).ToArray();
        s.ItemName = "0 1 2 3 4 5 6 7".Split();
        s.price = new[] { 0, 300, 600, 900, 1200, 100, 400, 700 };
        s.sprit_Detail = new Sprite[8];
        (s.totalCoins, s.priceText, s.item_name, s.ammo, s.imageDetail) = (Add<Text>(g), Add<Text>(g), Add<Text>(g), Add<Text>(g), Add<Image>(g));
        s.targetPos = new GameObject().transform;
        s.targetPos.position = Vector3.up;
        (s.errorPannel, s.buyButton, s.pricePannel, s.MainCamera, s.weaponCamera, s.weaponMenu) = (Off(), Off(), Off(), Gos(1)[0], Off(), Gos(1)[0]);
        (s.MainControl, s.WatchVideoPannel, s.gunStor) = (Off(), Off(), Gos(1)[0]);
        s.touchControl = Add<TouchController>(g);
        // The third zone starts with disableGui set, so a gun purchase clearing it is visible in
        // the asserts.
        s.touchControl.touchZones = new[] { new TouchZone(), new TouchZone(), new TouchZone { disableGui = true } };
        s.weaponController = Add<WeaponController>(g);
        g.SetActive(true);
        Engine.Step();
        return s;
    }

    static GamePlayStore PlayStore()
    {
        GamePlayStore s = Make<GamePlayStore>();
        GameObject g = s.gameObject;
        // Two items: index 1 costs 300 and gives 200 ammo.
        s.priceItem = new[] { 100, 300 };
        s.itemStrength = new[] { 50, 200 };
        s.priceText = new[] { Add<Text>(g), Add<Text>(g) };
        s.strenthTextList = new[] { Add<Text>(g), Add<Text>(g) };
        (s.notEnoghMoneyPannel, s.gameplayStore, s.mainPannel, s.playerHeatlhNofiy, s.purchaseMsg) = (Off(), Off(), Gos(1)[0], Off(), Off());
        (s.ammoText, s.moneyText) = (Add<Text>(g), Add<Text>(g));
        g.SetActive(true);
        Engine.Step();
        return s;
    }

    // the store of showroom car 2, price 300
    CarStoreManager Showroom()
    {
        CarStoreManager c = Make<CarStoreManager>();
        (c.btnBuy, c.pricePanel, c.triggerHandler, c.standHardle) = (Off(), Off(), Off(), Gos(1)[0]);
        (c.priceText, c.price, c.carNum, c.gameUI) = (Add<Text>(c.gameObject), 300, 2, ui);
        c.gameObject.SetActive(true);
        Engine.Step();
        return c;
    }

    [Fact]
    public void J24_GunShopBrowsesWithinBoundsAndSellsGunsAndAmmo()
    {
        Data.Instance.SetCoins(5000);
        GlobalConstant.ammoCount = 10;
        Store s = GunShop();
        // Opening the gun shop swaps to the weapon camera and hides buy until a buyable item is
        // selected.
        s.GunsResetPostion();
        Assert.True(s.weaponCamera.activeSelf);
        Assert.False(s.MainCamera.activeSelf || s.buyButton.activeSelf);
        // PreviousButton at index 0 must not wrap; one nextButton then lands on item 1 at 300.
        s.PreviousButton();
        s.nextButton();
        Engine.Step();
        Assert.Equal("1", s.item_name.text);
        Assert.Equal("300", s.priceText.text);
        Assert.True(s.buyButton.activeSelf && s.pricePannel.activeSelf && s.Items[1].transform.position.y > 0);

        // 5000 - 300 = 4700. Gun 1 joins the owned list beside starting gun 0 and ammo rises from
        // 10 to 60. The current weapon stays 0 while the saved gun index becomes 1.
        s.Buy();
        Assert.Equal(4700, Data.Instance.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseGunsList());
        Assert.Equal(new[] { 0, 1 }, s.weaponController.purchaseWeaponList);
        Assert.Equal(0, s.weaponController.CurrentWeapon);
        Assert.Equal(1, Data.Instance.GetGuns());
        Assert.Equal(60, GlobalConstant.ammoCount);
        Assert.True(s.touchControl.touchZones[2].enableGetButton);
        Assert.False(s.buyButton.activeSelf || s.touchControl.touchZones[2].disableGui);

        // Four steps reach index 5. Three buy-then-next rounds then buy packs 5, 6 and 7 for 100 +
        // 400 + 700 = 1200, leaving 4700 - 1200 = 3500.
        for (int i = 0; i < 4; i++) s.nextButton();
        for (int i = 0; i < 3; i++)
        {
            s.Buy();
            s.nextButton();
        }
        Engine.Step();
        // The packs add 1600 ammo (60 to 1660), the last nextButton stays on 7 at the upper bound,
        // and ammo packs never enter the gun list.
        Assert.Equal(1660, GlobalConstant.ammoCount);
        Assert.Equal("3500", s.totalCoins.text);
        Assert.Equal("7", s.item_name.text);
        Assert.Equal(new[] { 0, 1 }, Data.Instance.GetPurchaseGunsList());

        // Close restores the main camera and controls and moves items back to their rest
        // positions.
        s.Close();
        Assert.True(s.MainCamera.activeSelf && s.MainControl.activeSelf);
        Assert.False(s.weaponCamera.activeSelf || s.weaponMenu.activeSelf);
        Assert.Equal(Vector3.zero, s.Items[7].transform.position);
        // WatchVideo opens the video panel from the gun shop, flagged by isGunStor.
        s.WatchVideo();
        Assert.True(s.WatchVideoPannel.activeSelf && GlobalConstant.isGunStor);
        Assert.False(s.gunStor.activeSelf);
    }

    [Fact]
    public void J25_InGameStoreSellsAmmoAndHealthByItsRulesWhilePaused()
    {
        Data.Instance.SetCoins(3000);
        GlobalConstant.ammoCount = 10;
        GamePlayStore s = PlayStore();
        // Startup writes the price labels and the "Bullet" strength labels.
        Assert.Equal("300", s.priceText[1].text);
        Assert.Equal("Bullet 200", s.strenthTextList[1].text);
        // Opening the store pauses the game by setting Time.timeScale to 0.
        s.BtnClick("btnInGamePannel");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GlobalConstant.isPause && s.gameplayStore.activeSelf);
        Assert.False(s.mainPannel.activeSelf);

        // 3000 - 300 = 2700 and 10 + 200 = 210, shown in both the store and the shared HUD.
        s.itemBtnClick(1);
        Assert.Equal(2700, Data.Instance.GetCoins());
        Assert.Equal(210, Data.Instance.getAmmo());
        Assert.Equal("210", s.ammoText.text);
        Assert.Equal("2700", ui.panels.money.text);
        Assert.True(s.purchaseMsg.activeSelf);

        GlobalConstant.playerHealth = 60;
        // At 60 health, Half is refused with the health notice rather than sold.
        s.HealthitemBtnClick("Half");
        Assert.True(s.playerHeatlhNofiy.activeSelf);
        s.HealthitemBtnClick("Full");
        Assert.Equal(100, GlobalConstant.playerHealth);
        GlobalConstant.playerHealth = 10;
        s.HealthitemBtnClick("Quater");
        Assert.Equal(25, GlobalConstant.playerHealth);
        // Full and Quater together cost 2000, taking 2700 to 700; Quater lifts 10 health to 25.
        Assert.Equal(700, Data.Instance.GetCoins());
        Assert.Equal("700", s.moneyText.text);
        // Half is unaffordable at 700 coins, so health stays 25.
        s.HealthitemBtnClick("Half");
        Assert.True(s.notEnoghMoneyPannel.activeSelf);
        Assert.Equal(25, GlobalConstant.playerHealth);
        Data.Instance.SetCoins(400);
        // btnHealth charges 50 and refills to 100; with 30 coins it changes nothing and shows the
        // shortage panel.
        s.BtnClick("btnHealth");
        Assert.Equal(350, Data.Instance.GetCoins());
        Assert.Equal(100, GlobalConstant.playerHealth);
        GlobalConstant.playerHealth = 10;
        s.notEnoghMoneyPannel.SetActive(false);
        Data.Instance.SetCoins(30);
        s.BtnClick("btnHealth");
        Assert.Equal((30, 10, true), (Data.Instance.GetCoins(), GlobalConstant.playerHealth, s.notEnoghMoneyPannel.activeSelf));

        // Cancel restores timeScale 1 and the main panel and clears the purchase message.
        s.BtnClick("btnCancel");
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.mainPannel.activeSelf);
        Assert.False(GlobalConstant.isPause || s.gameplayStore.activeSelf || s.purchaseMsg.activeSelf);
        // a finished video in the paused store: ammo, then play resumes
        s.BtnClick("btnInGamePannel");
        // With ads initialised and isStoreWatch set, a finished video adds 30 ammo (210 to 240)
        // and resumes play.
        Advertisement.Initialize("game", false);
        GlobalConstant.isStoreWatch = true;
        s.BtnClick("btnWatchVideo");
        Engine.Step();
        Assert.Equal((240, 1f, false), (GlobalConstant.ammoCount, Time.timeScale, GlobalConstant.isPause));
    }

    [Fact]
    public void TooFewCoinsBuyNothingInAnyShop()
    {
        // 250 is below each 300-coin item tried here: gun 1, store item 1 and car 2.
        Data.Instance.SetCoins(250);
        GlobalConstant.ammoCount = 10;
        Store st = GunShop();
        st.nextButton();
        st.Buy();
        Assert.True(st.errorPannel.activeSelf);
        GamePlayStore g = PlayStore();
        g.itemBtnClick(1);
        Assert.True(g.notEnoghMoneyPannel.activeSelf);
        CarStoreManager c = Showroom();
        c.Buy();
        // A failed car purchase leaves the showroom object active.
        Assert.True(c.gameObject.activeSelf);
        // Nothing was spent or granted in any of the shops.
        Assert.Equal(250, Data.Instance.GetCoins());
        Assert.Equal(10, GlobalConstant.ammoCount);
        Assert.Equal(new[] { 0 }, Data.Instance.GetPurchaseGunsList());
        Assert.Empty(Data.Instance.GetPurchaseCarList());
    }

    [Fact]
    public void J26_ShowroomShowsThePriceToThePlayerAndSellsTheCar()
    {
        Data.Instance.SetCoins(500);
        CarStoreManager c = Showroom();
        GameObject player = new GameObject { tag = "Player" };
        Collider p = player.AddComponent<Collider>();
        // An untagged collider staying in the trigger does not show the buy button; only the
        // "Player" tag does.
        c.gameObject.SendMessage("OnTriggerStay", new GameObject().AddComponent<Collider>());
        Assert.False(c.btnBuy.activeSelf);
        c.gameObject.SendMessage("OnTriggerStay", p);
        Assert.True(c.btnBuy.activeSelf && c.pricePanel.activeSelf);
        Assert.Equal("300", c.priceText.text);
        // Leaving the trigger hides both again.
        c.gameObject.SendMessage("OnTriggerExit", p);
        Assert.False(c.btnBuy.activeSelf || c.pricePanel.activeSelf);

        c.Buy();
        // 500 - 300 = 200; car 2 is recorded and the HUD updated. The showroom then swaps its
        // stand for the trigger handler and deactivates itself.
        Assert.Equal(200, Data.Instance.GetCoins());
        Assert.Equal(new[] { 2 }, Data.Instance.GetPurchaseCarList());
        Assert.Equal("200", ui.panels.money.text);
        Assert.True(c.triggerHandler.activeSelf);
        Assert.False(c.standHardle.activeSelf || c.gameObject.activeSelf);
    }

    [Fact]
    public void J27_ShowroomDrivesOwnedCarsMarksOthersAndShowsAllAfter4s()
    {
        Data.Instance.SetCoins(500);
        // Only car 1 is owned, so index 1 gets its trigger handler and indices 0 and 2 get the buy
        // particle.
        Data.Instance.SetPurchasedCarList(new[] { 1 });
        CarActivationController a = Make<CarActivationController>();
        (a.triggerHandler, a.ParticleBuy, a.AllCars) = (Gos(3), Gos(3, false), Gos(3, false));
        a.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(new[] { false, true, false }, a.triggerHandler.Select(o => o.activeSelf));
        Assert.Equal(new[] { true, false, true }, a.ParticleBuy.Select(o => o.activeSelf));
        // All cars appear after a 4 s delay, checked at 3.9 s and again at 4.1 s.
        Engine.Run(3.9f);
        Assert.False(a.AllCars[0].activeSelf);
        Engine.Run(0.2f);
        Assert.True(a.AllCars.All(o => o.activeSelf));

        // Buying car 2 through a showroom and then calling ShowBuyPoint turns index 2 from a buy
        // marker into a trigger handler.
        Showroom().Buy();
        a.ShowBuyPoint();
        Assert.True(a.triggerHandler[2].activeSelf);
        Assert.False(a.ParticleBuy[2].activeSelf);
    }
}
