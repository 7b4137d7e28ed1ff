/*
 * Initializes Vungle with the static key and one placement ID, keeps its object across scene
 * loads, and listens to Vungle events while enabled. ShowAds sets simpleAd or rewardedAd before
 * playing. When an ad finishes, a reward is granted only for a completed view with rewardedAd set,
 * and then the flags, AppController.adShowing and full audio volume are reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VungleScript : MonoBehaviour
{
    public static bool simpleAd;

    public static bool rewardedAd;

    public static string key;

    public static string vunglePlacementID;

    private String[] placementID = new String[1];

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        // Builds a one-element ID array from vunglePlacementID; Dictionary.Add throws if that ID
        // is null, so key and vunglePlacementID must be set before Start.
        Dictionary<string, bool> placements = new Dictionary<string, bool>();
        placements.Add(vunglePlacementID, false);
        string[] placementIds = new string[placements.Keys.Count];
        placements.Keys.CopyTo(placementIds, 0);
        Vungle.init(key, placementIds);
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start, so the handlers are attached before Vungle.init is
        // called.
        Vungle.onInitializeEvent += this.onInitializeEvent;
        Vungle.onAdStartedEvent += this.onAdStartedEvent;
        Vungle.onAdFinishedEvent += this.onAdFinishedEvent;
    }

    private void OnDisable()
    {
        Vungle.onInitializeEvent -= this.onInitializeEvent;
        Vungle.onAdStartedEvent -= this.onAdStartedEvent;
        Vungle.onAdFinishedEvent -= this.onAdFinishedEvent;
    }

    private void onInitializeEvent()
    {
        UnityEngine.Debug.Log("onInitializeEvent");
    }

    private void onAdStartedEvent(string placementID)
    {
        UnityEngine.Debug.Log("onAdStartedEvent");
    }

    private void onAdFinishedEvent(string placementID, AdFinishedEventArgs arg)
    {
        if (arg.IsCompletedView)
        {
            if (rewardedAd)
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
        }
        // The reset runs for completed and skipped views alike, so the next ad starts with clear
        // flags.
        simpleAd = false;
        rewardedAd = false;
        AppController.adShowing = false;
        AudioListener.volume = 1f;
    }

    private void adPlayableEvent(bool playable)
    {
        UnityEngine.Debug.Log("adPlayableEvent: " + playable);
    }

    private void Update()
    {
    }
}
