/*
 * Copies one static price string from MyIAPManager into the label at start. The first true flag
 * wins, checked as remove-ads, unlock-all, unlock-mission. With no flag set, the text is left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalPrice : MonoBehaviour
{
    public Text price;
    public bool isRemoveAd;
    public bool isUnlockAll;
    public bool isUnlockMission;

    // Start is called before the first frame update
    void Start()
    {
        if(isRemoveAd)
        {
            price.text = MyIAPManager.removeAdsPriceText;
        }
        else if(isUnlockAll)
        {
            price.text = MyIAPManager.unlockAllPriceText;
        }
        else if(isUnlockMission)
        {
            price.text = MyIAPManager.unlockMissionPriceText;
        }
    }

}
