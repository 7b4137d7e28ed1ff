/*
 * Shows the skip button only on runs after the first. Pressing it pauses the timeline and shows a
 * loading panel whose bar grows by 0.01 per frame. At 0.8 fill, about 80 frames from empty, it
 * loads the GamePlay scene and records that the first run is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class SkipButtonControl : MonoBehaviour
{

    public GameObject skipButton;
    private bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;
    public PlayableDirector timeline;

    void Start()
    {
        if (Data.Instance.GetFirestTimeRun() != 0)
        {
            skipButton.SetActive(true);
        }
        else
        {
            skipButton.SetActive(false);
        }
    }

    public void LoadScene()
    {
        skipButton.SetActive(false);
        loadingPannel.SetActive(true);
        isLoading = true;
        timeline.Pause();
    }

    void Update()
    {
        if (isLoading)
        {
            loagingBar.fillAmount += 0.01f;
            if (loagingBar.fillAmount >= 0.8f)
            {
                isLoading = false;
                Application.LoadLevel("GamePlay");
                Data.Instance.SetFirstTimeRun(1);
            }

        }
    }
}
