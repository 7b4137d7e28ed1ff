/*
 * Picks and shows a full-screen ad from one of several networks whenever the object it sits on is
 * enabled. OnEnable reads adLocation, the RemoveAds and AdsShow preferences and the in-memory
 * AdsIds.adsCount, sets one Chartboost location flag, and starts AdSequence. AdSequence maps the
 * step in count to a network number through AdsIds.AdPriority0 to AdPriority4, and AdCallMnager
 * calls that network's method, which either shows an ad and resets count or raises count and calls
 * AdSequence again. The Show*Ad methods instead walk a fixed network order with no counter. Every
 * path catches exceptions and only logs them.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsCaller : MonoBehaviour
{
  
    /// <summary>
    /// Chosen in the inspector; decides in OnEnable which checks apply and which Chartboost
    /// location the chain uses.
    /// </summary>
    public enum AdLocation
    {
        MainMenu,
        Selection,
        Pause,
        GameEnd
    }
    public AdLocation adLocation;
    /// <summary>
    /// Step in the fallback chain. It is reset to 0 on each opening and when an ad shows, and raised
    /// before each retry; at 4 no further network is tried.
    /// </summary>
    int count;
    /// <summary>
    /// OnEnable sets at most one of these four flags before AdSequence; they choose the Chartboost
    /// location in case 0 of AdCallMnager.
    /// </summary>
    bool isMainMenuEnd = false;
    bool isMainMenuStart = false;
    bool isGameLoopEnd = false;
    bool isStatic = false;
  
    /// <summary>
    /// Shows a cached Chartboost interstitial only when the remote CB_Promotion flag allows it,
    /// otherwise moves one step down the chain; the other three Chartboost methods differ only in
    /// location.
    /// </summary>
    public void ChartBoostInterstitalMainMenuEnd()
    {
        if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.MainMenuEnd))
        {
            Chartboost.showInterstitial(CBLocation.MainMenuEnd);
            count = 0;
        }
        else if (count < 4)
        {
            // Raised before the call so AdSequence reads the next priority slot; since count stops
            // at 4, the recursion is at most five calls deep.
            count++;
            AdSequence();
        }
    }

    public void ChartBoostInterstitalMainMenuStart()
    {
        if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.MainMenuStart))
        {
            Chartboost.showInterstitial(CBLocation.MainMenuStart);
            count = 0;
        }
        else if (count < 4)
        {
            count++;
            AdSequence();
        }
    }
    public void ChartBoostInterstitalGameLoopEnd()
    {
        if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.GameLoopEnd))
        {
            Chartboost.showInterstitial(CBLocation.GameLoopEnd);
            count = 0;
        }
        else if (count < 4)
        {
            count++;
            AdSequence();
        }
    }
    public void ChartBoostInterstitalStatic()
    {
        if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.Static))
        {
            Chartboost.showInterstitial(CBLocation.Static);
            count = 0;
        }
        else if (count < 4)
        {
            count++;
            AdSequence();
        }
    }
    public void AdmobInterstitail()
    {
        try
        {
            // IsInterstitialReady starts a new AdMob load when it returns false, so a later step
            // or opening may find one ready.
            if (AdMob.IsInterstitialReady())
            {
                AdMob.ShowInterstitial();
                count = 0;

            }
            else if (count < 4)
            {
                count++;
                AdSequence();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public void UnityInterstitail()
    {
        try
        {
            // IsReady and Show act on the default Unity Ads placement.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                count = 0;

            }
            else if (count < 4)
            {
                count++;
                AdSequence();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public void ApplovinInterstial()
    {
        try
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                count = 0;
            }
            else
            {
                if (count < 4)
                {
                    count++;
                    AdSequence();
                }
                // Runs after the rest of the chain has been tried, so the preloaded ad serves a
                // later attempt.
                AppLovin.PreloadInterstitial();
            }
        }
        catch (System.Exception e)
        {
          
            Debug.LogError(e.Message);
        }
    }

    public void VungleInterstitail()
    {
        try
        {
            // The placement ID comes from VungleScript, assigned in AdsIds.Awake.
            if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
            {
                Vungle.playAd(VungleScript.vunglePlacementID);
             
                count = 0;
            }
            else if (count < 4)
            {
                count++;
                AdSequence();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// With the default slots 0 to 4, an unavailable Chartboost ad raises count to 1 and tries
    /// AdMob; if AdMob is not ready, count 2 tries Unity Ads, and a ready Unity ad shows and sets
    /// count back to 0.
    /// </summary>
    public void AdSequence()
    {
        try
        {
            // A count above 4 matches no case and nothing is shown.
            switch (count)
            {
                // The slot values come from RemoteSettings in AdsIds.Awake when online, so one
                // network can sit in two slots and be tried twice.
                case 0:
                    AdCallMnager(AdsIds.AdPriority0);
                    break;
                case 1:
                    AdCallMnager(AdsIds.AdPriority1);
                    break;
                case 2:
                    AdCallMnager(AdsIds.AdPriority2);
                    break;
                case 3:
                    AdCallMnager(AdsIds.AdPriority3);
                    break;
                case 4:
                    AdCallMnager(AdsIds.AdPriority4);
                    break;
                default:
                    break;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    /// <summary>
    /// Network numbers: 0 Chartboost, 1 AdMob, 2 Unity Ads, 3 AppLovin, 4 Vungle; any other number
    /// matches no case and ends the chain without a log.
    /// </summary>
    public void AdCallMnager(int adnum) //we directly assif ad number what we want to call ad admob interstitial applovin interstitial etc
    {
        try
        {
            switch (adnum)
            {
                case 0:
                    // If no location flag is set, case 0 calls nothing and the chain stops at this
                    // step without raising count.
                    if (isMainMenuEnd)
                        ChartBoostInterstitalMainMenuEnd();
                    else if (isMainMenuStart)
                        ChartBoostInterstitalMainMenuStart();
                    else if (isGameLoopEnd)
                        ChartBoostInterstitalGameLoopEnd();
                    else if (isStatic)
                        ChartBoostInterstitalStatic();
                    break;
                case 1:
                    AdmobInterstitail();
                    break;
                case 2:
                    UnityInterstitail();
                    break;
                case 3:
                    ApplovinInterstial();
            
                    break;
                case 4:
                    VungleInterstitail();
                    break;
                
 
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void OnEnable()
    {
        // each screen opening starts the fallback chain from the first priority
        count = 0;
        // Without a connection no ad path runs.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            switch (adLocation)
            {
                case AdLocation.MainMenu:

                    // AdsShow is stored at a GameEnd opening and adsCount, a static counter, is
                    // raised on Selection and GameEnd openings, so main-menu ads need both an
                    // earlier game end and one of those openings in this run of the app.
                    if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0 && AdsIds.adsCount > 0)  //it works when noremove ads perches , endless play and game is not first time download.
                    {
                        isMainMenuEnd = true;
                        isMainMenuStart = false;
                        isGameLoopEnd = false;
                        isStatic = false;
                        AdSequence();
                        // isFirstTime is static and false until the first qualifying main-menu
                        // opening, so that opening runs only the chain, and every later one runs
                        // the chain and then ShowMainMenuAd.
                        if (isFirstTime)
                        {
                            ShowMainMenuAd();
                        }
                 
                        isFirstTime = true;
                    }
          
                    break;

                case AdLocation.Selection:
                    if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0)
                    {
                        // Raising adsCount here lets later main-menu openings qualify.
                        AdsIds.adsCount++;
                        // Selection does not use the chain; it tries Chartboost's Static location,
                        // then AdMob.
                        ShowSelectionAd();
                    }
                    
                    break;

                case AdLocation.Pause:
                    if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && PlayerPrefs.GetInt("AdsShow", 0) > 0)
                    {
                        isMainMenuEnd = false;
                        isMainMenuStart = false;
                        isGameLoopEnd = false;
                        // Pause uses the Static Chartboost location for case 0 of the chain.
                        isStatic = true;
                        AdSequence();
                        
                    }


                    break;
                case AdLocation.GameEnd:

                    if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
                    {
                    
                        // On a fresh install, AdsShow and adsCount are both 0 at the first game
                        // end, so no ad is tried, but the two lines below make every later game
                        // end qualify.
                        if(AdsIds.adsCount >= 1 || PlayerPrefs.GetInt("AdsShow", 0) > 0)
                        {
                            isMainMenuEnd = false;
                            isMainMenuStart = false;
                            isGameLoopEnd = true;
                            isStatic = false;
                            AdSequence();
                        }
    
                        // Stored whether or not an ad was attempted, as long as RemoveAds is 0.
                        PlayerPrefs.SetInt("AdsShow", 1);
                        AdsIds.adsCount++;
                    }
                    
                    break;
            }

        }
    }

    /// <summary>
    /// Shared by all AdsCaller instances for the whole run.
    /// </summary>
    static bool isFirstTime = false;

    /// <summary>
    /// In this method We used chart first then ads sequentially occur
    /// </summary>
    public void ShowMainMenuAd()
    {
        try
        {
            // Fixed order: Chartboost, AdMob, AppLovin, Unity Ads, Vungle; the first ready network
            // is shown and the rest are skipped.
            if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.MainMenuEnd))
            {
                Chartboost.showInterstitial(CBLocation.MainMenuEnd);
            }
            else
            {
                if (AdsIds.CB_Promotion)
                {
                    // Requests a Chartboost ad for this location so a later check can find one
                    // cached.
                    Chartboost.cacheInterstitial(CBLocation.MainMenuEnd);
                }
                if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
                else
                {
                    if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else
                    {
                        // Starts an AppLovin load for next time before falling through to the
                        // remaining networks.
                        AppLovin.PreloadInterstitial();
                        if (Advertisement.IsReady())
                        {
                            Advertisement.Show();
                        }
                        else
                        {
                            if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                            {
                                Vungle.playAd(VungleScript.vunglePlacementID);
                                // Sets the global listener volume to zero when a Vungle ad starts.
                                AudioListener.volume = 0;
                            }
                        }
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // LogException keeps the stack trace, unlike the LogError(e.Message) calls in the
            // chain methods.
            Debug.LogException(e);
        }
    }

    public void ShowSelectionAd()
    {
        try
        {
            if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.Static))
            {
                Chartboost.showInterstitial(CBLocation.Static);
            }
            else
            {
                if (AdsIds.CB_Promotion)
                {
                    Chartboost.cacheInterstitial(CBLocation.Static);
                }
                // Selection tries only Chartboost and AdMob, in that order.
                if (AdMob.IsInterstitialReady())
                {
                    AdMob.ShowInterstitial();
                }
                 
            }
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }
    public void ShowPauseAd()
    {
        try
        {
            // Pause order: AppLovin, Unity Ads, Vungle, then AdMob; Chartboost is not tried here.
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else
            {
                AppLovin.PreloadInterstitial();
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                    {
                        Vungle.playAd(VungleScript.vunglePlacementID);
                        AudioListener.volume = 0;
                    }
                    else
                    {
                        if (AdMob.IsInterstitialReady())
                        {
                            AdMob.ShowInterstitial();
                        }
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }
    public void ShowGameEndAd()
    {
        try
        {
            // Game-end order: Chartboost, Unity Ads, AppLovin, Vungle, then AdMob.
            if (AdsIds.CB_Promotion && Chartboost.hasInterstitial(CBLocation.GameLoopEnd))
            {
                Chartboost.showInterstitial(CBLocation.GameLoopEnd);
            }
            else
            {
                if (AdsIds.CB_Promotion)
                {
                    Chartboost.cacheInterstitial(CBLocation.GameLoopEnd);
                }
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else
                    {
                        AppLovin.PreloadInterstitial();
                        if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
                        {
                            Vungle.playAd(VungleScript.vunglePlacementID);
                            AudioListener.volume = 0;
                        }
                        else if (AdMob.IsInterstitialReady())
                        {
                            AdMob.ShowInterstitial();
                        }
                    }
                }
 
            }
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }
}
