using UnityEngine;

public class GetSplashLink : MonoBehaviour
{
    // url of the plist with the remote values, set by AdsIds
    public static string mainServerUrl;
}
