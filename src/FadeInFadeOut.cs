/*
 * Fades the whiteScreen image: it fades out over 5 s on Start, and FadeIn makes it opaque and then
 * schedules FadeOut 3 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInFadeOut : MonoBehaviour
{
    public Image whiteScreen;

    public GameObject controller;

    void Start()
    {
        FadeOut();
    }
    private void Update()
    {
       
    }
    public void FadeIn()
    {

       // The duration depends on frame time; at 60 fps, 30 × 1/60 gives a 0.5 s fade.
       whiteScreen.CrossFadeAlpha(1, 30 * Time.deltaTime, false);
        Invoke("FadeOut", 3f);

    }
    public void FadeOut()
    {
        whiteScreen.CrossFadeAlpha(0, 5, false);
    }
}
