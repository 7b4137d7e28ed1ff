/*
 * FadeIn starts the fade and schedules FadeOut two seconds later, which fades back and switches
 * the listed objects on and off.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public FadeInFadeOut fadeInOut;
    public GameObject[] ObjectOn;
    public GameObject[] ObjectOf;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void FadeIn()
    {
        fadeInOut.FadeIn();
        Invoke("FadeOut", 2.0f);
    }

    public void FadeOut()
    {
        fadeInOut.FadeOut();
        for (int i = 0; i < ObjectOn.Length; i++)
        {
            ObjectOn[i].SetActive(true);
        }

        // This loop runs after activation, so an object listed in both arrays ends up inactive.
        for (int i = 0; i < ObjectOf.Length; i++)
        {
            ObjectOf[i].SetActive(false);
        }
    }

}
