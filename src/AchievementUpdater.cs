/*
 * Records progress for an achievement by name and refreshes its row in the scene's
 * AchievementManager. Instance creates a new GameObject holding this component on first use. Add
 * saves the new total in Data, finds the index whose Name matches, redraws that row's bar, and
 * completes the row only on the call that crosses the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementUpdater : MonoBehaviour
{

    public static AchievementUpdater instance; //achivement instance

    private AchievementManager achievementManager;
  
    private Text currentProgressTextUpdate;
    private int UpdatedItemIndex;

    public static AchievementUpdater Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AchievementUpdater").AddComponent<AchievementUpdater>();
            }
            return instance;
        }
    }

    /// <summary>
    /// achivement Data Save
    /// </summary>
    public void Add(string name, float progress)
    {
        achievementManager = FindObjectOfType<AchievementManager>();
        float previousProgress = Data.Instance.GetAchievementProgressData(name);
        Data.Instance.SetAchievementProgressData(name, previousProgress + progress);

        // The index is found in Achievements but used in achivementList, so both must share one
        // order, as InitaiteAchivement builds them.
        for (int i = 0; i < achievementManager.Achievements.Length; i++)
        {
            if (achievementManager.Achievements[i].Name == name)
            {
                UpdatedItemIndex = i;
            }
        }

        achievementManager.achivementList[UpdatedItemIndex].BarProgress();

       
        /// <summary>
        /// Complete And Incomplete
        /// </summary>
        // Complete on the step that reaches or passes the target, once.
        if (previousProgress < achievementManager.achivementList[UpdatedItemIndex].targetP && Data.Instance.GetAchievementProgressData(name) >= achievementManager.achivementList[UpdatedItemIndex].targetP)
        {
            // For a target of 5, a call with previous progress 4 and a step of 1 stores 5 and
            // completes; the next call starts at 5, which is not below 5, so the count is not
            // raised again.
            achievementManager.achivementList[UpdatedItemIndex].image.sprite = achievementManager.Achievements[UpdatedItemIndex].IconComplete;
            GlobalConstant.notificationCount += 1;
            achievementManager.achivementList[UpdatedItemIndex].claimBtn.SetActive(true);

        }

    }
}
