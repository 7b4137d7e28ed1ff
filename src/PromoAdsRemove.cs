/*
 * Shows a promotional image when the object is enabled, but only while the matching PlayerPrefs
 * purchase key is still 0; the first true flag of isRemoveads, isUnlockAll and isUnlockMission
 * picks the key.
 */
using UnityEngine;

public class PromoAdsRemove : MonoBehaviour
{
    /// <summary>
    /// Counts down enables between showings: starting at 0 the image shows on the first enable and
    /// the counter becomes 2, then the image shows again on the fourth enable and the seventh. It
    /// is not saved, so a new instance starts at 0.
    /// </summary>
    private int tempCountForPromotion;

    private int showCount = 3;

    public GameObject promotionalImage;

    public bool isRemoveads;

    public bool isUnlockAll;

    public bool isUnlockMission;

    private void OnEnable()
    {
        if (this.isRemoveads)
        {
            if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
            {
                if (this.tempCountForPromotion == 0)
                {
                    this.tempCountForPromotion = this.showCount;
                    this.promotionalImage.SetActive(true);
                }
                this.tempCountForPromotion--;
            }
        }
        else if (this.isUnlockAll)
        {
            if (PlayerPrefs.GetInt("unlockall", 0) == 0)
            {
                if (this.tempCountForPromotion == 0)
                {
                    this.tempCountForPromotion = this.showCount;
                    this.promotionalImage.SetActive(true);
                }
                this.tempCountForPromotion--;
            }
        }
        else if (this.isUnlockMission && PlayerPrefs.GetInt("unlockallMission", 0) == 0)
        {
            if (this.tempCountForPromotion == 0)
            {
                this.tempCountForPromotion = this.showCount;
                this.promotionalImage.SetActive(true);
            }
            this.tempCountForPromotion--;
        }
    }

    public void ClosePromo()
    {
        this.promotionalImage.SetActive(false);
    }
}
