using UnityEngine;

public class AppController : MonoBehaviour
{
    // true while a full-screen ad is on screen
    public static bool adShowing;
}
