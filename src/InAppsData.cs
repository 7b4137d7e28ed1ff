using UnityEngine;

public class InAppsData : MonoBehaviour
{

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// This function Adds Coins to the player title after buying Coins in the market
    /// </summary> 
    public static void CoinsAddition(int coins)
    {
        GlobalConstant.InAPP=true;
        // The new balance is old plus bought; for example, 250 held and 100 bought saves 350.
        Data.Instance.SetCoins(coins + Data.Instance.GetCoins());
        // Each coin label is refreshed only if its screen singleton exists, so crediting works
        // from any scene.
        if (ObjectSelection.Instance != null)
            ObjectSelection.Instance.moneyText.text = "" + Data.Instance.GetCoins();
        if (GameUI.Instance != null)
            GameUI.Instance.panels.money.text = "" + Data.Instance.GetCoins();
        if (WatchVideoStore.Instance != null)
            WatchVideoStore.Instance.money.text = "" + Data.Instance.GetCoins();
        Debug.Log(coins + " Coins Added");
    }


    public static void GoldAddition(int coinsAds)
    {
    }



    public static void UnlockAllMision()//Unlock all mission
    {
        PlayerPrefs.SetInt("unlockallMission", 1);
        // Unlike CoinsAddition, this requires ObjectSelection.Instance to be present.
        ObjectSelection.Instance.levelSelection.UnlockAllLevel();
    }


    /// <summary>
    /// This function Unlocks all monsters after buying Unlock all after interstitial tour
    /// also enables no ads mode
    /// </summary>

    public static void UnlockAllPurchased()
    {
        PlayerPrefs.SetInt("unlockall",1);
        // Unlock-all also turns on no-ads mode, so the RemoveAds flag is saved before the trucks
        // are unlocked.
        InAppsData.RemoveAdsPurchased();
        Debug.Log("Unlock All Purchased");
        ObjectSelection.Instance.UnlockAllMonsterTruck();
    }

    /// <summary>
    /// This function Removes all the ads after buying Remove Ads and No Ads Mode at the Unlock All
    /// </summary>
    public static void RemoveAdsPurchased()
    {
        // The banner is destroyed only when an AdMob object is loaded and made one (no RemoveAds
        // yet); the saved flag is written either way.
        if (FindObjectOfType<AdMob>() && PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            AdMob.DestroyBanner();
        }

        PlayerPrefs.SetInt("RemoveAds", 1);
        // Save writes the flag at once, so the purchase survives the app being killed before Unity
        // saves on its own.
        PlayerPrefs.Save();
        Debug.Log("Remove Ads Purchased");
    }
   public static bool isWatched = false;

    public static void RewardedAdWatched()
    {

        
        Debug.Log("Reward Received");
        // GlobalConstant.watchVideo picks the reward; values outside 1 to 6 grant nothing.
        switch (GlobalConstant.watchVideo)
        {
            case 1:
                 WatchVideoStore.Instance.Watch1Success();

                break;
            case 2:
                WatchVideoStore.Instance.Watch2Success();
                break;
            case 3:
                WatchVideoStore.Instance.Watch3Success();
                break;
            case 4:
                WatchVideoStore.Instance.Watch4Success();
                break;
            case 5:
                // A fixed 500-coin reward, mirrored into GlobalConstant.money.
                Data.Instance.SetCoins(500 + Data.Instance.GetCoins());
                GlobalConstant.money = Data.Instance.GetCoins();
                break;
            case 6:
                // Mode 3 grants 3 ammo and other modes grant 30; both resume play by restoring
                // time scale and unpausing.
                if (GlobalConstant.Mode == 3)
                {
                    GlobalConstant.ammoCount += 3;
                    Time.timeScale = 1f;
                    GlobalConstant.isPause = false;
                }
                else
                {
                    GlobalConstant.ammoCount += 30;
                    Time.timeScale = 1f;
                    GlobalConstant.isPause = false;
                }
                break;
        }
    }

    public static void Pack(int packNum)

    {
        ObjectSelection.Instance.Unlockpack(packNum);
    }

    public static void StoreRewardedAdWathced()
    {
        ObjectSelection.Instance.UnlockItem();
    }
}
