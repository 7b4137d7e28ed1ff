/*
 * Checks the saved game data. A fresh Data after the prefs are wiped must report its defaults:
 * owned lists holding only item 0, empty car and mask lists, 50 ammo, and -1 for no mask or hair.
 * Values written through the setters must then read back unchanged through Data.Instance.
 */
using UnityEngine;
using Xunit;

public class DataTests : EngineTest
{
    [Fact]
    public void J01_SavedDataRoundTripsAndStartsFromItsDefaults()
    {
        Data d = Data.Instance;
        Assert.Equal(new[] { 0 }, d.GetPurchaseGunsList());
        Assert.Equal(new[] { 0 }, d.GetPurchaseCharacterList());
        Assert.Equal(new[] { 0 }, d.GetPurchaseVehicleList());
        Assert.Equal(new[] { 0 }, d.GetPurchaseMonsterTruckList());
        Assert.Equal(new[] { 0 }, d.GetPurchaseFunnyVehicleList());
        Assert.Empty(d.GetPurchaseCarList());
        Assert.Empty(d.GetPurchaseMaskList());
        Assert.Equal(50, d.getAmmo());
        Assert.Equal(-1, d.GetSelectedMask());
        Assert.Equal(-1, d.GetSelectedHair());

        d.SetCoins(1200);
        d.SetSelectedVehicle(2);
        d.SetPurchasedCarList(new[] { 0, 3 });
        d.SetUnlockLevelModeRace(4);
        d.SetWatchVideo2(3);
        // Progress and claim use different keys, the second with an "is" prefix, and each is read
        // back with its own getter.
        d.SetAchievementProgressData("UNLOCK 2ND CAR", 0.5f);
        d.SetAchievemenClaim("isUNLOCK 2ND CAR", true);
        d.SetPack3(true);
        d.SetFirstTimeRun(1);
        Assert.Equal(1200, Data.Instance.GetCoins());
        Assert.Equal(2, Data.Instance.GetSelectedVehicle());
        Assert.Equal(new[] { 0, 3 }, Data.Instance.GetPurchaseCarList());
        Assert.Equal(4, Data.Instance.GetUnlockLevelModeRace());
        Assert.Equal(3, Data.Instance.GetWatchVideo2());
        Assert.Equal(0.5f, Data.Instance.GetAchievementProgressData("UNLOCK 2ND CAR"));
        Assert.True(Data.Instance.GetAchievemenClaim("isUNLOCK 2ND CAR"));
        Assert.True(Data.Instance.GetPack3());
        // Setting pack 3 must leave pack 1 at its default false.
        Assert.False(Data.Instance.GetPack1());
        // SetFirstTimeRun is read back through GetFirestTimeRun, with the names as they stand.
        Assert.Equal(1, Data.Instance.GetFirestTimeRun());
    }
}
