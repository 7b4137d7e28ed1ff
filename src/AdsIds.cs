using ChartboostSDK;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Inspector configuration. Awake copies the ids into the static fields of the ad wrappers, so it
/// must run before they request ads.
/// </summary>
public class AdsIds : MonoBehaviour
{
    public static bool CB_Promotion = false; //CB_Promotion is condition when to perfrom CB promotion or not it depends upon your choice like when the user is new

    #region For Update Plist On server
    public BannerPosition bannerPosition;
    public BannerSize bannerSize;
    public JsonData itemData;
    #endregion
    public string chartboostId;//add chart boost App id 
    public string chartboostSignature;// add signdture 

    public string adAppId;
    public string adMobBanner;
    public string adMobInterstitial;
    public string vungleId;
    public string vunglePlacementId;
    public string applovinSdkKey;
    public string mainPlistUrl;
    public string unityAdsId;
    public static string appId; //google play store url of this game
    public static string reviewUrl;//review market url of this game
    public string moreGamesPlayStore;//more game google play store url like devloper games this variable is public
    public static string moreGames;//more game google play store url like devloper games this variable type is static
    
    public static bool startAd = false;
    #region For PlayerPrefsAdsNumberKey
    /// <summary>
    /// Static and never saved, so it starts at 0 on every launch.
    /// </summary>
    public static int adsCount;
    #endregion
    /// <summary>
    /// AdPriorityN holds the network number tried at fallback step N. The defaults give Chartboost,
    /// AdMob, Unity Ads, AppLovin, Vungle.
    /// </summary>
    public static int AdPriority0 = 0;
    public static int AdPriority1 = 1;
    public static int AdPriority2 = 2;
    public static int AdPriority3 = 3;
    public static int AdPriority4 = 4;

    public PurchaseID_Controller[] purchaseIDController;    //Add all product id from google store account like sku or product id
    /// <summary>
    /// Runs in the editor whenever inspector values change, so the Chartboost settings follow the
    /// fields.
    /// </summary>
    private void OnValidate()//call evrytime when inspector changes
    {
        CBSettings.setAppId(chartboostId, chartboostSignature); //Add Chart Ids  and signdture from your chart account add it
    }
    void Awake()
    {
        #region For Remote Priorty
        // Offline, the default order applies and Chartboost is off. Online, remote values are
        // used, with the same defaults for any absent key.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AdPriority0 = 0;
            AdPriority1 = 1;
            AdPriority2 = 2;
            AdPriority3 = 3;
            AdPriority4 = 4;
            CB_Promotion = false;
        }
        else{
            AdPriority0 = RemoteSettings.GetInt("AdPriority0", 0);
            AdPriority1 = RemoteSettings.GetInt("AdPriority1", 1);
            AdPriority2 = RemoteSettings.GetInt("AdPriority2", 2);
            AdPriority3 = RemoteSettings.GetInt("AdPriority3", 3);
            AdPriority4 = RemoteSettings.GetInt("AdPriority4", 4);
            CB_Promotion = RemoteSettings.GetBool("CB_promotion", false);
        }
       
        #endregion
        AdMob.bannerPosition = bannerPosition;//Banner admob position on screen
        AdMob.bannerSize = bannerSize;//Banner admob sixe of banner
        Advertisement.Initialize(unityAdsId, false); //unity ads initialization
        MyIAPManager.purchaseIDController = purchaseIDController;//called in In-App Manager 
        AdMob.bannerID = adMobBanner;//Add admob banner id here
        AdMob.interstitialID = adMobInterstitial;//Add admob interstitial id here
        AdMob.appId = adAppId;//Add Ad mob application id here
        VungleScript.key = vungleId;//Add vungle id here
        VungleScript.vunglePlacementID = vunglePlacementId;//Add vungle placement id here
        Lovin.sdkKey = applovinSdkKey;//Add apploving ad id here
        GetSplashLink.mainServerUrl = mainPlistUrl;// Url where We save our plist for update the value from server

        // Both links are built from the bundle identifier: a store web page and a market link for
        // reviews.
        appId = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        reviewUrl = "market://details?id=" + Application.identifier;

    }

}
