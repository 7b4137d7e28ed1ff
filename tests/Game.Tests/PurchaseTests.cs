/*
 * Tests the in-app store flow. StoreSceneTest builds the id holder with a six-product table, the
 * store manager and a three-car garage, and it records every engine log message so that Asked()
 * can list the product ids the store was asked to buy. The tests check that prices and the cash
 * and gold lists arrive only after the store has started, and that no purchase call works before
 * that. They check that only a paid receipt signed for this app grants anything, that restore runs
 * only on iPhone, and how often the promos show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using Xunit;

// the start-up objects (ids with the product table, the store listener), the garage selling through them, the log
public abstract class StoreSceneTest : EngineTest
{
    /// <summary>
    /// Parallel to Kinds: entry i of Kinds is the item type of Ids[i], so cash0 and cash1 are both
    /// Cash and gold0 is Gold.
    /// </summary>
    protected static readonly string[] Ids = { "ixnera_ets_removeads", "ixnera_ets_unlockall", "ixnera_ets_unlockmission", "cash0", "gold0", "cash1" };
    static readonly ItemType[] Kinds = { ItemType.RemoveAds, ItemType.UnlockAll, ItemType.UnlockAllMission, ItemType.Cash, ItemType.Gold, ItemType.Cash };
    /// <summary>
    /// Filled by the handler added in the constructor, and read by Asked() and the FAIL-message
    /// assertions.
    /// </summary>
    protected readonly List<string> log = new List<string>();

    protected StoreSceneTest()
    {
        // Each engine log message is kept. Asked() parses the product id from the text between the
        // first pair of single quotes.
        Application.logMessageReceived += (m, s, t) => log.Add(m);
    }

    // product ids the store was asked for
    protected IEnumerable<string> Asked() => log.Where(l => l.StartsWith("Purchasing product asy")).Select(l => l.Split('\'')[1]);

    /// <summary>
    /// Indexes 0 to 2 (removeads, unlockall, unlockmission) become NonConsumable and the other
    /// three become Consumable. J09 relies on this when restore asks for exactly the first three
    /// ids.
    /// </summary>
    protected static MyIAPManager Store()
    {
        AdsIds ids = Make<AdsIds>();
        ids.purchaseIDController = Ids.Select((id, i) => new PurchaseID_Controller { purchaseID = id, itemType = Kinds[i], purchaseableType = i < 3 ? ProductType.NonConsumable : ProductType.Consumable }).ToArray();
        MyIAPManager m = Make<MyIAPManager>("MyIAPManager");
        ids.gameObject.SetActive(true);
        m.gameObject.SetActive(true);
        return m;
    }

    // three cars (car 0 owned), five levels a mode
    protected static ObjectSelection Garage()
    {
        ObjectSelection s = Make<ObjectSelection>();
        GameObject g = s.gameObject;
        (s.moneyText, s.g_priceText) = (Add<Text>(g), Add<Text>(g));
        s.spriteChanger.highlitedBgBtn = new[] { Add<Image>(g) };
        // The car prices are 0, 300 and 800. Only car 0 counts as owned at first, which is why the
        // unpaid test expects the truck list to be just { 0 }.
        s.vehicle = new ObjectSelection.Vehicle { vehicleType = ObjectSelection.VehicleType.Cars, vehicleMesh = new[] { Off(), Off(), Off() }, Glow = new[] { Off(), Off(), Off() }, vehicl_Price = new[] { 0, 300, 800 }, scrollView = Off() };
        (s.guns.scrollView, s.charaters.scrollView, s.packPannel, s.buyPannel, s.errorPannel) = (Off(), Off(), Off(), Off(), Off());
        (s.equippedButton, s.gobtn, s.unlockAllButton) = (Off(), Off(), new GameObject());
        // Gets its own AudioSource, assigned as the clip player for the garage's sounds.
        s.soundManager = Make<SoundManger>();
        s.soundManager.tempSoundPlay = s.soundManager.gameObject.AddComponent<AudioSource>();
        s.levelSelection = Make<LevelSelection>();
        // With five levels, the mission unlock in J08 is expected to set both modes to level 4.
        s.levelSelection.totalLevels = 5;
        g.SetActive(true);
        return s;
    }
}

public class PurchaseTests : StoreSceneTest
{
    /// <summary>
    /// Returns the flags in the order [RemoveAds, unlockall, unlockallMission]. A key that was
    /// never set reads as 0.
    /// </summary>
    static int[] Flags() => new[] { "RemoveAds", "unlockall", "unlockallMission" }.Select(k => PlayerPrefs.GetInt(k)).ToArray();

    [Fact]
    public void J05_StoreStartRegistersTheTableTakesPricesAndSplitsLists()
    {
        MyIAPManager m = Store();
        // After one step the store has not answered yet, so the remove-ads price text is still not
        // the store's value.
        Engine.Step();
        Assert.NotEqual("$2.99", MyIAPManager.removeAdsPriceText);
        // The second step delivers the store's answer, which fills all three price texts.
        Engine.Step();
        Assert.Equal(new[] { "$2.99", "$2.99", "$2.99" }, new[] { MyIAPManager.removeAdsPriceText, MyIAPManager.unlockAllPriceText, MyIAPManager.unlockMissionPriceText });
        // Every table id plus "subscription" and "unknown" is requested. Asked() shows
        // "subscription" reaching the store while "unknown" only produces the FAIL log.
        foreach (string id in Ids.Append("subscription").Append("unknown")) m.BuyProductID(id);
        Assert.Equal(Ids.Append("subscription"), Asked());
        Assert.Contains(log, l => l.StartsWith("BuyProductID: FAIL. Not purchasing"));

        // The cash and gold lists stay empty at 4.9 s and are filled by 5.1 s, so they are split
        // after about five seconds.
        Engine.Run(4.9f);
        Assert.Empty(m.cashList);
        Engine.Run(0.2f);
        // Items are split by type: both Cash ids in table order go to cashList, and the single
        // Gold id goes to goldList.
        Assert.Equal(new[] { "cash0", "cash1" }, m.cashList.Select(p => p.purchaseID));
        Assert.Equal(new[] { "gold0" }, m.goldList.Select(p => p.purchaseID));
    }

    [Fact]
    public void J06_PriceLabelTakesTheFirstFlaggedPrice()
    {
        (MyIAPManager.removeAdsPriceText, MyIAPManager.unlockAllPriceText, MyIAPManager.unlockMissionPriceText) = ("R", "A", "M");
        // Five labels: label 0 has all three flags, labels 1 and 2 have one each, label 3 has
        // unlock-all plus mission, and label 4 has none.
        LocalPrice[] p = Enumerable.Range(0, 5).Select(i => Make<LocalPrice>()).ToArray();
        (p[0].isRemoveAd, p[0].isUnlockAll, p[0].isUnlockMission, p[1].isUnlockAll, p[2].isUnlockMission) = (true, true, true, true, true);
        (p[3].isUnlockAll, p[3].isUnlockMission) = (true, true);
        foreach (LocalPrice l in p)
        {
            l.price = Add<Text>(l.gameObject);
            l.price.text = "-";
            l.gameObject.SetActive(true);
        }
        Engine.Step();
        // The order of precedence is remove-ads, then unlock-all, then mission, so label 3 shows
        // "A". Label 4 has no flag and keeps its "-".
        Assert.Equal(new[] { "R", "A", "M", "A", "-" }, p.Select(l => l.price.text));
    }

    [Fact]
    public void J07_EachButtonAsksForItsProductAndUnpaidGrantsNothing()
    {
        MyIAPManager m = Store();
        ObjectSelection g = Garage();
        // Four shop buttons whose inappNumber values are 0, 1, 5 and 3.
        InAppPurchased[] b = new[] { 0, 1, 5, 3 }.Select(n =>
        {
            InAppPurchased x = Make<InAppPurchased>();
            x.inappNumber = n;
            x.gameObject.SetActive(true);
            return x;
        }).ToArray();
        Engine.Step();
        // before the store answered: not even a paid one is asked for
        UnityPurchasing.paid = true;
        // Even with paid set, a buy before the store is initialized is refused with a log. Running
        // past the 5 s wait afterwards still sends no request.
        m.BuyProductID("cash0", 100);
        Assert.Contains("BuyProductID FAIL. Not initialized.", log);
        Engine.Run(6f);
        Assert.Empty(Asked());
        Assert.Equal(0, Data.Instance.GetCoins());

        // Unpaid purchases: each call below reaches the store, but no receipt grants anything.
        UnityPurchasing.paid = false;
        m.CashInApp(1, 500);
        m.GoldInApp(0, 5);
        m.RemoveAds();
        m.UnlockAll();
        m.UnlockAllMIssion();
        foreach (InAppPurchased x in b) x.Clicked();
        g.InApp(1, 900);
        g.UnlockAllBtn();
        Engine.Step();
        // The first five entries are the manager calls: CashInApp(1) asks for Ids[5] (cash1),
        // GoldInApp(0) for Ids[4] (gold0), then remove-ads, unlock-all and unlock-mission in
        // order.
        Assert.Equal(new[] { 5, 4, 0, 1, 2, 3, 5, 2, 5, 1 }.Select(i => Ids[i]), Asked());
        Assert.Equal(0, Data.Instance.GetCoins());
        Assert.Equal(new[] { 0, 0, 0 }, Flags());
        Assert.Equal(new[] { 0 }, Data.Instance.GetPurchaseMonsterTruckList());
    }

    [Fact]
    public void J08_OnlyAValidPaidReceiptOfTheAskedProductGrants()
    {
        MyIAPManager m = Store();
        ObjectSelection g = Garage();
        Make<AdMob>().gameObject.SetActive(true);
        // Waits past the five-second start-up seen in J05, so the store is ready.
        Engine.Run(5.1f);
        UnityPurchasing.paid = true;
        // the missions answer arrives after cash was asked for: only cash is granted
        m.UnlockAllMIssion();
        // InAppButton(0) takes reward[0], so 500 coins are added and the garage money label shows
        // "500".
        g.inAppCash.reward = new[] { 500, 900 };
        g.InAppButton(0);
        Engine.Step();
        Assert.Equal(500, Data.Instance.GetCoins());
        Assert.Equal("500", g.moneyText.text);
        Assert.Equal(new[] { 0, 0, 0 }, Flags());

        m.RemoveAds();
        Engine.Step();
        Assert.Equal(new[] { 1, 0, 0 }, Flags());
        // Reads AdMob's private static banner through reflection to show that the remove-ads grant
        // destroyed it.
        Assert.True(((BannerView)typeof(AdMob).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).destroyed);

        m.UnlockAll();
        Engine.Step();
        Assert.Equal(new[] { 1, 1, 0 }, Flags());
        // Unlock-all makes all three cars owned and hides the garage's unlock-all button.
        Assert.Equal(new[] { 0, 1, 2 }, Data.Instance.GetPurchaseMonsterTruckList());
        Assert.False(g.unlockAllButton.activeSelf);

        m.UnlockAllMIssion();
        Engine.Step();
        Assert.Equal(new[] { 1, 1, 1 }, Flags());
        // With totalLevels = 5, both the chase and shoot modes are unlocked up to level 4.
        Assert.Equal(new[] { 4, 4 }, new[] { Data.Instance.GetUnlockLevelModeChase(), Data.Instance.GetUnlockLevelModeShoot() });

        // a receipt signed for another app fails; the same product properly signed passes
        UnityPurchasing.paid = false;
        // Asks for cash0 without paying, then hands ProcessPurchase receipts directly.
        m.CashInApp(0, 500);
        Engine.Step();
        foreach (string app in new[] { "com.other.app", Application.identifier })
        {
            // Both receipts return Complete. The one signed for another app leaves coins at 500,
            // and the one signed for this app's identifier adds 500, giving 1000.
            Product p = new Product("cash0", ProductType.Consumable) { receipt = CrossPlatformValidator.Sign("cash0", "T9", DateTime.UtcNow, app) };
            Assert.Equal(PurchaseProcessingResult.Complete, m.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p }));
            Assert.Equal(app == Application.identifier ? 1000 : 500, Data.Instance.GetCoins());
        }
    }

    [Fact]
    public void J09_RestoreAsksForEachNonConsumableOnAppleOnly()
    {
        MyIAPManager m = Store();
        Engine.Step();
        // Only one step has run, so the store is not initialized yet and restore logs a failure.
        m.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", log);
        Engine.Step();
        m.RestorePurchases();
        Engine.Step();
        Assert.Contains(log, l => l.StartsWith("RestorePurchases FAIL. Not supported"));
        Assert.Empty(Asked());
        // Restore on the default platform only logs "Not supported" and asks nothing. On iPhone it
        // asks for the three non-consumable ids.
        Engine.platform = RuntimePlatform.IPhonePlayer;
        m.RestorePurchases();
        Engine.Step();
        Assert.Equal(Ids.Take(3), Asked());
    }

    /// <summary>
    /// Enables the promo, records whether its image came up, then closes and disables it. Each call
    /// counts as one enable.
    /// </summary>
    static bool Shown(PromoAdsRemove p)
    {
        p.gameObject.SetActive(true);
        bool on = p.promotionalImage.activeSelf;
        p.ClosePromo();
        p.gameObject.SetActive(false);
        return on;
    }

    static PromoAdsRemove Promo(bool ads, bool all, bool mission)
    {
        PromoAdsRemove p = Make<PromoAdsRemove>();
        (p.isRemoveads, p.isUnlockAll, p.isUnlockMission, p.promotionalImage) = (ads, all, mission, Off());
        return p;
    }

    [Fact]
    public void J10_PromoShowsOnEnables1_4_7UntilItsFlagIsSet()
    {
        PromoAdsRemove p = Promo(true, true, false);
        // Of enables 1 to 7, only 1, 4 and 7 show, which is every third enable starting with the
        // first.
        Assert.Equal(new[] { 1, 4, 7 }, Enumerable.Range(1, 7).Where(i => Shown(p)).ToArray());
        PlayerPrefs.SetInt("RemoveAds", 1);
        // Once RemoveAds is set, this remove-ads promo stays hidden on enables 8 to 10, even
        // though it is also marked unlock-all.
        Assert.Equal(0, Enumerable.Range(8, 3).Count(i => Shown(p)));
        // each promo reads its own flag
        Assert.True(Shown(Promo(false, true, true)));
        PlayerPrefs.SetInt("unlockallMission", 1);
        Assert.False(Shown(Promo(false, false, true)));
    }
}
