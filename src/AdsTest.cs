using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsTest : MonoBehaviour
{
    public GameObject MainMenuPannel;
    public GameObject selectionPannel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only one of the two panels is active at a time.
    /// </summary>
    public void BtnMainMenu()
    {
        MainMenuPannel.SetActive(true);
        selectionPannel.SetActive(false);
    }
    public void BtnSelection()
    {
        MainMenuPannel.SetActive(false);
        selectionPannel.SetActive(true);
    }
    public void BtnGamePlay()
    {
        // Loads by name, so a scene named "GamePlay" must be in the build settings.
        SceneManager.LoadScene("GamePlay");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
