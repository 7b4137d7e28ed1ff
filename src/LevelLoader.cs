/*
 * Shows a loading panel when LoadScene is called and fills the bar 0.01 each frame; starting from
 * 0 it reaches 0.8 after about 80 frames. It then loads "GamePlay" and records the first run. The
 * timeline is paused on enable.
 */
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    private bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;
    public PlayableDirector timeline;
    public GameObject SkipButton;
    private void OnEnable()
    {
        timeline.Pause();
    }
    private void Update()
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
    public void LoadScene()
    {
        loadingPannel.SetActive(true);
        isLoading = true;
        SkipButton.SetActive(false);
    }
}
