using UnityEngine;

public class CharaterUpgradeController : MonoBehaviour
{
    //array of current characters
    public GameObject[] skins;
    public GameObject[] shirts;
    public GameObject[] pents;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    //this function called from the keep target script to identify what character to active
    public void UpdateCloth()
    {
        //deactive all the characters
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].SetActive(false);
        }
        //active the current selected character
        skins[Data.Instance.GetSelectedSkin()].SetActive(true);
        //deactive all the shirts
        for (int i = 0; i < shirts.Length; i++)
        {
            shirts[i].SetActive(false);
        }
        //active the current selected shirt
        print(Data.Instance.GetSelectedShirts() + "Shirt");
        shirts[Data.Instance.GetSelectedShirts()].SetActive(true);
        //deactive all the pants
        for (int i = 0; i < pents.Length; i++)
        {
            pents[i].SetActive(false);
        }
        //active the current selected pants
        pents[Data.Instance.GetSelectedPents()].SetActive(true);
    }

}
