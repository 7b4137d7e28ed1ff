/*
 * Wraps calls to several ad networks behind button methods. Chartboost interstitials are cached
 * per location at Start, and each Chartboost method shows a cached ad or else caches one for a
 * later call. The Vungle paths set VungleScript's static flags and AppController.adShowing and
 * mute audio, all of which VungleScript resets when the ad finishes. Unity rewarded video results
 * go to HandleShowResult, which grants the reward only for a finished view.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAds : MonoBehaviour
{
    /// <summary>
    /// Ad prompt panels. The Vungle, Unity and rewarded ad calls hide both before trying to show an ad.
    /// </summary>
    public GameObject simple, rewarded;

    private void Start()
    {
        // Only locations without a ready ad are cached, so an ad already loaded is not requested
        // again.
        if (!Chartboost.hasInterstitial(CBLocation.MainMenuEnd))
        {
            Chartboost.cacheInterstitial(CBLocation.MainMenuEnd);
        }
        if (!Chartboost.hasInterstitial(CBLocation.MainMenuStart))
        {
            Chartboost.cacheInterstitial(CBLocation.MainMenuStart);
            UnityEngine.Debug.Log("Cache ChartBoost MM Start");
        }
        if (!Chartboost.hasInterstitial(CBLocation.Static))
        {
            Chartboost.cacheInterstitial(CBLocation.Static);
        }
        if (!Chartboost.hasInterstitial(CBLocation.GameLoopEnd))
        {
            Chartboost.cacheInterstitial(CBLocation.GameLoopEnd);
        }
    }

    private void Update()
    {
    }

    public void ChartBoostMMEnd()
    {
        // When nothing is cached, this call shows no ad and only starts loading one, so the next
        // call can succeed.
        if (Chartboost.hasInterstitial(CBLocation.MainMenuEnd))
        {
            Chartboost.showInterstitial(CBLocation.MainMenuEnd);
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.MainMenuEnd);
        }
    }

    public void ChartBoostGLEnd()
    {
        if (Chartboost.hasInterstitial(CBLocation.GameLoopEnd))
        {
            Chartboost.showInterstitial(CBLocation.GameLoopEnd);
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.GameLoopEnd);
        }
    }

    public void ChartBoostStatic()
    {
        if (Chartboost.hasInterstitial(CBLocation.Static))
        {
            Chartboost.showInterstitial(CBLocation.Static);
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Static);
        }
    }

    public void ChartBoost()
    {
        UnityEngine.Debug.Log("ChartBoost MainMenuStart");
        if (Chartboost.hasInterstitial(CBLocation.MainMenuStart))
        {
            Chartboost.showInterstitial(CBLocation.MainMenuStart);
            UnityEngine.Debug.Log("ChartBoost Shown MainMenuStart");
        }
        else
        {
            UnityEngine.Debug.Log("ChartBoost not available MainMenuStart");
            Chartboost.cacheInterstitial(CBLocation.MainMenuStart);
        }
    }

    public void AdMobBanner()
    {
        AdMob.RequestBanner();
    }

    public void AdMobInterstitial()
    {
        if (AdMob.IsInterstitialReady())
        {
            AdMob.ShowInterstitial();
        }
    }

    public void HideAdMobBanner()
    {
        AdMob.HideBanner();
    }

    public void DestroyAdMobBanner()
    {
        AdMob.DestroyBanner();
    }

    public void ShowAppLovin()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
    }

    public void ShowVungle()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        // If no Vungle ad is available, nothing is shown and no flag changes, though both panels
        // stay hidden.
        if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            // simpleAd, unlike rewardedAd, leads VungleScript to grant nothing when the ad
            // finishes.
            VungleScript.simpleAd = true;
            AppController.adShowing = true;
            // The global listener volume stays at 0 until VungleScript sets it back to 1 in its
            // finish handler.
            AudioListener.volume = 0f;
        }
    }

    public void ShowAppLovinRewarded()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    public void ShowAppLovinBanner()
    {
        AppLovin.ShowAd(-10000f, -50000f);
    }

    public void HideAppLovinBanner()
    {
        AppLovin.HideAd();
    }

    public void DestroyAppLovinBanner()
    {
    }

    public void ShowUnity()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        if (Advertisement.IsReady())
        {
            // The simple panel is shown again only when an ad is ready, just before it plays.
            this.simple.SetActive(true);
            Advertisement.Show();
        }
    }

    public void VungleRewarded()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            // rewardedAd makes VungleScript's finish handler grant a reward, choosing the store
            // reward when GlobalConstant.isStoreWatch is set.
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0f;
        }
    }

    public void EnableRewarded()
    {
        // Shows the rewarded prompt panel; the show methods hide it again.
        this.rewarded.SetActive(true);
    }

    public void EnableSimple()
    {
        this.simple.SetActive(true);
    }

    public void ShowUnityRewardedAd()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            // Without this callback a finished Unity video would grant nothing.
            options.resultCallback = this.HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void ShowRewardedAd()
    {
        this.rewarded.SetActive(false);
        this.simple.SetActive(false);
        // Networks are tried in a fixed order: Unity rewardedVideo, then AppLovin, then Vungle;
        // the first that is ready plays and the rest are skipped. If none is ready, nothing
        // happens.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = this.HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0f;
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only Finished calls InAppsData.RewardedAdWatched; failed and skipped views just log.
        // GlobalConstant.isStoreWatch is not consulted here.
        switch (result)
        {
            case ShowResult.Failed:
                UnityEngine.Debug.LogError("The ad failed to be shown.");
                break;
            case ShowResult.Skipped:
                UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Finished:
                UnityEngine.Debug.Log("The ad was successfully shown.");
                InAppsData.RewardedAdWatched();
                break;
        }
    }
}
