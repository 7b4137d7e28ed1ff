using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement list. AchievementManager sets its texts and targetP right after
/// instantiating it, so those are in place before Start runs.
/// </summary>
public class AchievementItem : MonoBehaviour
{
    public Image image; //achivement Image Complete / Incomplete
    public Text name; //achivement name text
    public Text Description;//achivement Description text
    public Text rewardText;//achivement Reward text
    public Image progressSlider; //achivement Progress text
    public GameObject claimBtn; //achivement  coonditiom claim
    public float currentp;
    public float targetP;
    private GameUI gameUi;

    private void Start()
    {
        // Fill is stored progress divided by target. For example, a target of 10 with stored
        // progress of 4 gives 0.4; Unity clamps fillAmount to 0..1.
        progressSlider.fillAmount = 1f / targetP * Data.Instance.GetAchievementProgressData(name.text);
    }

    public void BarProgress()
    {
        progressSlider.fillAmount = 1f / targetP * Data.Instance.GetAchievementProgressData(name.text);
    }

    /// <summary>
    /// claim btn 
    /// </summary>
    public void ClaimBtn()
    {
        // The reward text holds RewardPoints as written by the manager, so it parses as an int.
        int reward = int.Parse(rewardText.text);
        Data.Instance.SetCoins(reward + Data.Instance.GetCoins());
     
        /// <summary>
        /// coins Mony in Ui
        /// </summary>
        if (GameUI.Instance != null)
        {
            GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
        }
        claimBtn.SetActive(false);
        GlobalConstant.money = Data.Instance.GetCoins();
        GlobalConstant.notificationCount--;
        // The claim flag key is "is" plus the achievement name, the same key the manager checks at
        // startup.
        Data.Instance.SetAchievemenClaim("is" + name.text, true);
    }
}
