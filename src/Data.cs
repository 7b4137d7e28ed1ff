/*
 * Keeps the player's saved progress in Unity's PlayerPrefs, with booleans and integer arrays
 * stored through the PlayerPrefsX helper. A single lazily created instance is reached through
 * Instance. Every other member is a getter or setter for one fixed key, a key built by appending
 * an index, or a key the caller names. Nothing is cached in fields, so each getter reads storage
 * again and sees a setter's value at once. A getter returns its default when the key was never
 * written, which is how a fresh install starts, and DeleteData removes a few keys so those fall
 * back to defaults.
 */
using LitJson;
using UnityEngine;

public class Data : MonoBehaviour
{

    /// <summary>
    /// Only the Instance getter assigns this, and there is no Awake, so a Data component placed in
    /// a scene by hand is not the one Instance returns.
    /// </summary>
    private static Data instance;
    /// <summary>
    /// Unity builds MonoBehaviours through AddComponent, which is how Instance creates this one.
    /// </summary>
    private Data() { }
    public static Data Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so if the Data
            // GameObject is destroyed, for instance when a new scene replaces the active one, the
            // next access builds a fresh object; no state is lost because everything lives in
            // PlayerPrefs.
            if (instance == null)
            {
                instance = new GameObject("Data").AddComponent<Data>();
            }
            return instance;
        }
    }

   /*  PLAYER DATA */
    public bool GetPack1()
    {

        // The four pack flags use the keys GetPack1 to GetPack4 and default to false, so a pack
        // that was never stored reads as false.
        bool PackPurchased = PlayerPrefsX.GetBool("GetPack1",false);

        return PackPurchased;
    }
    public void SetPack1(bool value)
    {

        PlayerPrefsX.SetBool("GetPack1", value);
    }
    public bool GetPack2()
    {

        bool PackPurchased = PlayerPrefsX.GetBool("GetPack2", false);

        return PackPurchased;
    }
    public void SetPack2(bool value)
    {

        PlayerPrefsX.SetBool("GetPack2", value);
    }
    public bool GetPack3()
    {

        bool PackPurchased = PlayerPrefsX.GetBool("GetPack3", false);

        return PackPurchased;
    }
    public void SetPack3(bool value)
    {

        PlayerPrefsX.SetBool("GetPack3", value);
    }
    public bool GetPack4()
    {

        bool PackPurchased = PlayerPrefsX.GetBool("GetPack4", false);

        return PackPurchased;
    }
    public void SetPack4(bool value)
    {

        PlayerPrefsX.SetBool("GetPack4", value);
    }
    public bool GetMoneyReceivedOneTime()
    {
        // Key OneTimeMoney reads false until SetMoneyReceivedOneTime(true) has been stored.
        bool MoneyReceive = PlayerPrefsX.GetBool("OneTimeMoney", false);

        return MoneyReceive;
    }
    public void SetMoneyReceivedOneTime(bool value)
    {

        PlayerPrefsX.SetBool("OneTimeMoney", value);
    }

    public int GetCoins()
    {

        // Defaults to 0, and DeleteData removes this key, so coins read as 0 afterwards.
        int coins = PlayerPrefs.GetInt("coins", 0);

        return coins;
    }
    public void SetCoins(int coins)
    {

        // Stores the value as given, replacing the previous total; there is no clamping, so a
        // negative number is kept.
        PlayerPrefs.SetInt("coins", coins);
    }

    public int GetPlayer()
    {

        int playerIndex = PlayerPrefs.GetInt("Player", 0);

        return playerIndex;
    }
    public void SetPlayer(int playerIndex)
    {

        PlayerPrefs.SetInt("Player", playerIndex);
    }

    public int GetQuailty()
    {

        // Unlike most integer keys here, the default is 1, so a first run reads quality setting 1.
        int qualitySetting = PlayerPrefs.GetInt("qualitySetting", 1);

        return qualitySetting;
    }
    public void SetQuailty(int num)
    {

        PlayerPrefs.SetInt("qualitySetting", num);
    }

    public int GetGuns()
    {

        // Defaults to -1 rather than 0, and after DeleteData removes Guns this returns -1 again.
        int gunIndex = PlayerPrefs.GetInt("Guns", -1);

        return gunIndex;
    }
    public void SetGuns(int GunIndex)
    {

        PlayerPrefs.SetInt("Guns", GunIndex);
    }
    /// <summary>
    /// Removes only coins, Guns, PurchasedItem and Ammo, so the getters then yield 0 coins, gun -1
    /// and 50 ammo; packs, selections, unlocked levels, watch counts and the other purchase lists
    /// stay as they were.
    /// </summary>
    public void DeleteData()
    {
        PlayerPrefs.DeleteKey("coins");
        PlayerPrefs.DeleteKey("Guns");
        PlayerPrefs.DeleteKey("PurchasedItem");
        PlayerPrefs.DeleteKey("Ammo");
    }

    public int GetPurchasedPlayer()
    {

        // Key purchaseItem is different from the PurchasedItem list key, and DeleteData does not
        // remove it.
        int itemId = PlayerPrefs.GetInt("purchaseItem", 0);

        return itemId;
    }
    public void SetPurchasedPlayer(int itemId)
    {

        PlayerPrefs.SetInt("purchaseItem", itemId);
    }


    public int[] GetPurchaseItemList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedItem", 0, 1);

        return item;
    }
    /// <summary>
    /// The setter stores the array it is given under the key, so callers pass the full list and not
    /// just a new entry.
    /// </summary>
    public void SetPurchasedItemList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedItem", items);
    }

    public int[] GetPurchaseCarList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedCar", 0, 0);

        return item;
    }
    public void SetPurchasedCarList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedCar", items);
    }

    public int getAmmo()
    {

        // Ammo starts at 50 when unset, including right after DeleteData.
        int ammo = PlayerPrefs.GetInt("Ammo", 50);

        return ammo;
    }
    public void SetAmmo(int ammo)
    {

        PlayerPrefs.SetInt("Ammo", ammo);
    }

    /* GIFT DATA */
    public int GetWatchVideo1()
    {
        // Four separate keys, GetWatchVideo1 to GetWatchVideo4, each default to 0; the Get prefix
        // is part of the stored key.
        int watch = PlayerPrefs.GetInt("GetWatchVideo1",0);

        return watch;
    }
    public int GetWatchVideo2()
    {
        int watch = PlayerPrefs.GetInt("GetWatchVideo2", 0);

        return watch;
    }
    public int GetWatchVideo3()
    {
        int watch = PlayerPrefs.GetInt("GetWatchVideo3", 0);

        return watch;
    }
    public int GetWatchVideo4()
    {
        int watch = PlayerPrefs.GetInt("GetWatchVideo4", 0);

        return watch;
    }
    public void SetWatchVideo1(int value)
    {

        PlayerPrefs.SetInt("GetWatchVideo1", value);
    }
    public void SetWatchVideo2(int value)
    {

        PlayerPrefs.SetInt("GetWatchVideo2", value);
    }
    public void SetWatchVideo3(int value)
    {

        PlayerPrefs.SetInt("GetWatchVideo3", value);
    }
    public void SetWatchVideo4(int value)
    {

        PlayerPrefs.SetInt("GetWatchVideo4", value);
    }

    public int GetFirestTimeRun()
    {

        // Key isFirstTimeRun reads 0 until another value is stored.
        int run = PlayerPrefs.GetInt("isFirstTimeRun", 0);

        return run;
    }
    public void SetFirstTimeRun(int value)
    {

        PlayerPrefs.SetInt("isFirstTimeRun", value);
    }

    public int GetToutial()
    {

        // The key is spelled Toturial, and that exact string must stay the same for saved values
        // to be found.
        int unloackToutial = PlayerPrefs.GetInt("Toturial", 0);

        return unloackToutial;
    }
    public void SetToutial(int num)
    {

        PlayerPrefs.SetInt("Toturial", num);
    }

    public int[] GetPurchaseGunsList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedGuns", 0, 1);

        return item;
    }
    public void SetPurchaseGunsList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedGuns", items);
    }
    public int[] GetPurchaseCharacterList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedCharacter", 0, 1);

        return item;
    }
    public void SetPurchaseCharacterList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedCharacter", items);
    }
    public int[] GetPurchasePentList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedPent", 0, 1);

        return item;
    }
    public void SetPurchasePentList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedPent", items);
    }
    public int[] GetPurchaseMaskList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedMask", 0, 0);

        return item;
    }
    public void SetPurchaseMaskList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedMask", items);
    }
    public int[] GetPurchaseVehicleList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedVehicle", 0, 1);

        return item;
    }
    public void SetPurchaseVehicleList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedVehicle", items);
    }
    public int[] GetPurchaseMonsterTruckList()
    {
        // Vehicles use three separate list keys, PurchasedVehicle, PurchasedVehicleMonster and
        // PurchasedVehicleFunny, each paired with its own selected index below.
        int[] item = PlayerPrefsX.GetIntArray("PurchasedVehicleMonster", 0, 1);

        return item;
    }
    public void SetPurchaseMonsterTruckList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedVehicleMonster", items);
    }
    public int[] GetPurchaseFunnyVehicleList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedVehicleFunny", 0, 1);

        return item;
    }
    public void SetPurchaseFunnyVehicleList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedVehicleFunny", items);
    }

    public int GetTotalWatchVideoSkin(int index)
    {
        // The index is appended to the key, so index 3 reads TotalWatchVideoSkin3; each index
        // keeps its own count, and an index never written returns 0.
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoSkin"+index,0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoSkin(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoSkin" + index, number);
    }
    public int GetTotalWatchVideoGuns(int index)
    {
        // The prefix here is TotalWatchVideoGun, singular, so index 12 gives the key
        // TotalWatchVideoGun12.
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoGun" + index, 0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoGuns(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoGun" + index, number);
    }
    public int GetTotalWatchVideoCharacter(int index)
    {
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoCharacter" + index, 0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoCharacter(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoCharacter" + index, number);
    }
    public int GetTotalWatchVideoMask(int index)
    {
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoMask" + index, 0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoMask(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoMask" + index, number);
    }
    public int GetTotalWatchVideoVehicle(int index)
    {
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoVehicle" + index, 0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoVehicle(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoVehicle" + index, number);
    }
    public int GetTotalWatchVideoHair(int index)
    {
        int totalWatchVideo = PlayerPrefs.GetInt("TotalWatchVideoHair" + index, 0);

        return totalWatchVideo;
    }
    public void SetTotalWatchVideoHair(int index, int number)
    {

        PlayerPrefs.SetInt("TotalWatchVideoHair" + index, number);
    }

    public int GetSelectedGun()
    {

        int selectedGun = PlayerPrefs.GetInt("selectedGun", 0);

        return selectedGun;
    }
    public void SetSelectedGun(int num)
    {

        // The selection setters store any int without checking it against a purchase list.
        PlayerPrefs.SetInt("selectedGun", num);
    }

    public int GetSelectedSkin()
    {

        // The key is spelled selectedSkine, and changing that string would make existing saves
        // read the default 0.
        int selectedSkin = PlayerPrefs.GetInt("selectedSkine", 0);

        return selectedSkin;
    }
    public void SetSelectedSkin(int num)
    {

        PlayerPrefs.SetInt("selectedSkine", num);
    }
    public int GetSelectedShirts()
    {

        int selectedShirt = PlayerPrefs.GetInt("selectedShirt", 0);

        return selectedShirt;
    }
    public void SetSelectedShirts(int num)
    {

        PlayerPrefs.SetInt("selectedShirt", num);
    }
    public int GetSelectedPents()
    {

        int selectedPent = PlayerPrefs.GetInt("selectedPent", 0);

        return selectedPent;
    }
    public void SetSelectedPents(int num)
    {

        PlayerPrefs.SetInt("selectedPent", num);
    }
    public int GetSelectedCharacter()
    {

        int selectCharacter = PlayerPrefs.GetInt("selectedCharacter", 0);

        return selectCharacter;
    }
    public void SetSelectedCharacter(int num)
    {

        PlayerPrefs.SetInt("selectedCharacter", num);
    }
    public int GetSelectedMask()
    {

        // Mask and hair selections default to -1, while the other selections default to 0.
        int selectedMask = PlayerPrefs.GetInt("selectedMask", -1);

        return selectedMask;
    }
    public void SetSelectedMask(int num)
    {

        PlayerPrefs.SetInt("selectedMask", num);
    }

    public int GetSelectedVehicle()
    {

        int selectedVehicle = PlayerPrefs.GetInt("selectedVehicle", 0);

        return selectedVehicle;
    }
    public void SetSelectedVehicle(int num)
    {

        PlayerPrefs.SetInt("selectedVehicle", num);
    }
    public int GetSelectedVehicleMonster()
    {

        int selectedVehicle = PlayerPrefs.GetInt("selectedVehicleMonster", 0);

        return selectedVehicle;
    }
    public void SetSelectedVehicleMonster(int num)
    {

        PlayerPrefs.SetInt("selectedVehicleMonster", num);
    }
    public int GetSelectedVehicleFunny()
    {

        int selectedVehicle = PlayerPrefs.GetInt("selectedVehicleFunny", 0);

        return selectedVehicle;
    }
    public void SetSelectedVehicleFunny(int num)
    {

        PlayerPrefs.SetInt("selectedVehicleFunny", num);
    }
    public int GetSelectedHair()
    {

        int selectedHair = PlayerPrefs.GetInt("selectedHair", -1);

        return selectedHair;
    }

    public void SetSelectedHair(int num)
    {

        PlayerPrefs.SetInt("selectedHair", num);
    }

    /*   ACHIEVEMENT DATA*/
    public bool GetAchivementPoint(int pointId)
    {
        // There is one flag per id, so id 5 uses the key pointAchivement5, which reads false when
        // never set.
        bool point = PlayerPrefsX.GetBool("pointAchivement" + pointId,false);

        return point;
    }
    public void SetAchivementPoint(int pointId, bool value)
    {
        PlayerPrefsX.SetBool("pointAchivement" + pointId,value);
    }

    public int GetCalimAchivement()
    {
        int claim= PlayerPrefs.GetInt("claimAchivement", 0);

        return claim;
    }
    public void SetCalimAchivement(int num)
    {

        PlayerPrefs.SetInt("claimAchivement", num);
    }

    public float GetAchievementProgressData(string name)
    {
        // The caller's name is used as the key with no prefix, so it shares one namespace with
        // every other key in this class; unset progress reads 0.
        float prograss = PlayerPrefs.GetFloat(name, 0);

        return prograss;
    }
    public void SetAchievementProgressData(string name,float prograss)
    {
        PlayerPrefs.SetFloat(name,prograss);
    }

    public bool GetAchievemenClaim(string name)
    {
        // This is also keyed directly by name, and no default is passed, so an unset name returns
        // whatever that PlayerPrefsX overload yields.
        bool value = PlayerPrefsX.GetBool(name);

        return value;
    }
    public void SetAchievemenClaim(string name, bool value)
    {
        PlayerPrefsX.SetBool(name,value);
    }

    /* LEVEL UNLOCK */

    public int GetUnlockLevelModeChase()
    {

        // The unlocked level for each mode starts at 0.
        int Level = PlayerPrefs.GetInt("UnlockLevelModeChase", 0);

        return Level;
    }
    public void SetUnlockLevelModeChase(int Level)
    {

        PlayerPrefs.SetInt("UnlockLevelModeChase", Level);
    }

    public int GetUnlockLevelModeDrive()
    {

        int Level = PlayerPrefs.GetInt("UnlockLevelModeDrive", 0);

        return Level;
    }
    public void SetUnlockLevelModeDrive(int Level)
    {

        PlayerPrefs.SetInt("UnlockLevelModeDrive", Level);
    }

    public int GetUnlockLevelModeRace()
    {

        int Level = PlayerPrefs.GetInt("UnlockLevelModeRace", 0);

        return Level;
    }
    public void SetUnlockLevelModeRace(int Level)
    {

        PlayerPrefs.SetInt("UnlockLevelModeRace", Level);
    }

    public int GetUnlockLevelModeFight()
    {

        // Fight and Shoot use keys spelled UnlockLevelModFight and UnlockLevelModShoot, without
        // the e that the other modes have.
        int Level = PlayerPrefs.GetInt("UnlockLevelModFight", 0);

        return Level;
    }
    public void SetUnlockLevelModeFight(int Level)
    {

        PlayerPrefs.SetInt("UnlockLevelModFight", Level);
    }

    public int GetUnlockLevelModeShoot()
    {

        int Level = PlayerPrefs.GetInt("UnlockLevelModShoot", 0);

        return Level;
    }
    public void SetUnlockLevelModeShoot(int Level)
    {

        PlayerPrefs.SetInt("UnlockLevelModShoot", Level);
    }
    /* RAMPS */
    public int[] GetPurchaseRampList()
    {
        int[] item = PlayerPrefsX.GetIntArray("PurchasedRamp", 0, 1);

        return item;
    }
    public int[] GetPurchaseLevelList()
    {
        // Reads the same PurchasedRamp key as GetPurchaseRampList, so both return the same stored
        // array and SetPurchaseRampList changes what both read.
        int[] item = PlayerPrefsX.GetIntArray("PurchasedRamp", 0, 1);

        return item;
    }
    public void SetPurchaseRampList(int[] items)
    {

        PlayerPrefsX.SetIntArray("PurchasedRamp", items);
    }
}
