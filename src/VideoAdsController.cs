/*
 * Shows a rewarded video from the first ad network that has one ready, checking Unity Ads, then
 * AppLovin, then Vungle. If none is ready, nothing happens.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class VideoAdsController
{

    static System.Action<ShowResult> rewardedAdCallbackRef;


    public static void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {

            // Vungle playback sets the reward flag, freezes game time and mutes audio; nothing in
            // this class resumes them.
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            Time.timeScale = 0;
            AudioListener.volume = 0;
        }

    }

    static void HandleShowResult(ShowResult result)
    {

        // Only the Unity Ads path reports here. A finished view grants the store reward when
        // isStoreWatch is set and the general reward otherwise, while skipped or failed views
        // grant nothing.
        switch (result)
        {
            case ShowResult.Finished:
                {
                    if (GlobalConstant.isStoreWatch)
                    {
                        InAppsData.StoreRewardedAdWathced();

                    }
                    else
                    {
                        InAppsData.RewardedAdWatched();
                    }

                }
                break;

            case ShowResult.Skipped:

                break;

            case ShowResult.Failed:

                break;
        }


    }
}
