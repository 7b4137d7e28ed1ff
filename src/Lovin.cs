/*
 * Starts the AppLovin SDK on an object kept across scene loads and handles its event strings in
 * onAppLovinEventReceived. Approved rewards go to InAppsData. Display and hide events switch the
 * audio volume and AppController.adShowing. Failed loads are retried, but only up to a counter's
 * limit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Lovin : MonoBehaviour
{

    public static string sdkKey;

    public static bool rewardedAd;
    public static bool simpleAd;
    Scene activeScene;
    private int menuSceneIndex = 1;
    private int count;

    private void Awake()
    {
       
    }
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        AppLovin.SetSdkKey(sdkKey);
        AppLovin.InitializeSdk();
       
        AppLovin.LoadRewardedInterstitial();
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.PreloadInterstitial();
      

    }
    void onAppLovinEventReceived(string ev)
    {
        // Every event is ignored while the device reports no network reachability.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            activeScene = SceneManager.GetActiveScene();
            // Any event that arrives while the menu scene (build index 1) is active resets the
            // retry counter to zero.
            if (activeScene.buildIndex == menuSceneIndex)
            {
                count = 0;
            }
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
                PlayerPrefs.SetString("a", "rewarded ad is called");
                // The event is split on '|'. Field 1 is parsed as the amount and field 2 is taken
                // as the currency, so a missing field or a non-numeric amount throws.
                var split = ev.Split('|');
                double amount = double.Parse(split[1]);
                AudioListener.volume = 1;
                string currencyType = split[2];
               // The reward is chosen by isStoreWatch and GlobalConstant.watchVideo, not by the event's amount.
               if (GlobalConstant.isStoreWatch)
               {
                   InAppsData.StoreRewardedAdWathced();
               }
               else
               {
                   InAppsData.RewardedAdWatched();
               }

                AppLovin.LoadRewardedInterstitial();
            }
            if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
            {
                AppLovin.PreloadInterstitial();
                AppController.adShowing = false;
                AudioListener.volume = 0;
            }
            if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
            {
                AppController.adShowing = true;
                AudioListener.volume = 1;
            }
            if (string.Equals(ev, "LOADEDINTER"))
            {

            }
            // Each LOADFAILED event asks for another rewarded load while count is below 100. That
            // allows at most 100 retries until the counter is reset in the menu scene.
            if (string.Equals(ev, "LOADFAILED") && count < 100)
            {

                count++;
                AppLovin.LoadRewardedInterstitial();

            }

        }
    }
}
