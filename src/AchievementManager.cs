/*
 * Builds the achievement list UI and keeps the coin label and the unclaimed-reward badge in step
 * with shared static state. Start resets GlobalConstant.notificationCount, then InitaiteAchivement
 * instantiates one AchievementItem per entry of Achievements, picks its icon from the progress
 * stored in Data, and counts each completed but unclaimed entry. Update then polls
 * GlobalConstant.money and GlobalConstant.notificationCount every frame, so
 * AchievementItem.ClaimBtn and AchievementUpdater.Add can change them without calling back here.
 * achivementList is filled in the same order as Achievements, and AchievementUpdater uses one
 * index for both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-edited definition of one achievement; Name doubles as the key for its progress in Data
/// and, prefixed with "is", for its claimed flag.
/// </summary>
[Serializable]
public class Achievement
{
    public string Name; //Name achivement complete and incomplete
    public string Description; // Description achivement complete and incomplete
    public Sprite IconIncomplete; // IconIncomplete achivement complete and incomplete
    public Sprite IconComplete;// IconComplete achivement complete and incomplete
    public int RewardPoints;//RewardPoints achivement complete and incomplete
    public float TargetProgress;//TargetProgress achivement complete and incomplete
    public bool Secret;//Secret achivement complete and incomplete
    [HideInInspector]
    public bool Earned;//Earned achivement complete and incomplete
    private float currentProgress;//currentProgress achivement complete and incomplete
}
public class AchievementManager : MonoBehaviour
{

    /// <summary>
    /// Its order fixes the order of achivementList and of the rows in the container.
    /// </summary>
    public Achievement[] Achievements;// class reference
    public GameObject achivementPrefeb;// gameobject Achievement
    public GameObject achivementContainer;// gameobject Achievement
    public Text money;// Get money text
    /// <summary>
    /// Entry i belongs to Achievements[i], which AchievementUpdater.Add relies on when it looks up
    /// a row by index.
    /// </summary>
    public List<AchievementItem> achivementList = new List<AchievementItem>();// New Achivent list
    public GameObject notificationCircle;// All Notification
    public GameObject achivementPannel;// Achivement Pannel Reference
    public Text notificationCircleText;// All Notification Circle text number
    private int tempMony = 0;
    private AchievementItem itemInfo;
    private int UpdatedItemIndex;
    private int tempNotificationCount;

    private void Start()
    {
        if (money != null)
        {
            tempMony = Data.Instance.GetCoins();
            money.text = tempMony + "";
        }
       
        // Counting restarts from zero on each Start, so the badge reflects only the achievements
        // found unclaimed in this pass.
        GlobalConstant.notificationCount = 0;
        // The snapshot stays 0 while InitaiteAchivement may raise the count, so the first Update
        // sees the difference and writes the badge number; two completed but unclaimed entries
        // give a count of 2 and the first frame sets the text to "2".
        tempNotificationCount = GlobalConstant.notificationCount;
        InitaiteAchivement();

        if (GlobalConstant.notificationCount == 0)
        {
            notificationCircle.SetActive(false);
        }
        else
        {
            notificationCircle.SetActive(true);
        }
    }

    private void InitaiteAchivement()
    {
        for (int i = 0; i < Achievements.Length; i++)
        {
            GameObject go = Instantiate(achivementPrefeb);

            itemInfo = go.GetComponent<AchievementItem>();
            achivementList.Add(itemInfo);
          
            // The name label is also the key AchievementItem reads progress and the claimed flag
            // with, so it must hold Achievements[i].Name.
            itemInfo.name.text = Achievements[i].Name;
            itemInfo.Description.text = Achievements[i].Description;


            // Progress that reaches or passes TargetProgress counts as complete; for a target of
            // 10, stored progress of 10 or 12 both pick IconComplete.
            if (Data.Instance.GetAchievementProgressData(Achievements[i].Name) >= Achievements[i].TargetProgress)
            {
                itemInfo.image.sprite = Achievements[i].IconComplete;

                // The claimed flag is stored under "is" plus the name, the same key
                // AchievementItem.ClaimBtn sets to true.
                if (Data.Instance.GetAchievemenClaim("is" + Achievements[i].Name) == true)
                {
                }
                else
                {
                    // Each complete, unclaimed achievement adds one to the badge count and shows
                    // its claim button; the count is written to Data and the value read back
                    // becomes the count.
                    GlobalConstant.notificationCount += 1;
                    Data.Instance.SetCalimAchivement(GlobalConstant.notificationCount);
                    GlobalConstant.notificationCount = Data.Instance.GetCalimAchivement();
                    itemInfo.claimBtn.SetActive(true);
                }

            }
            else
            {
                itemInfo.image.sprite = Achievements[i].IconIncomplete;
            }


           // Written as a plain integer string because AchievementItem.ClaimBtn turns it back into
           // coins with int.Parse.
           itemInfo.rewardText.text = Achievements[i].RewardPoints +"";
            // Set in the same frame as the instantiation, so the item has its target before its
            // own Start divides by targetP to size the progress bar.
            itemInfo.targetP = Achievements[i].TargetProgress;
            // Passing false for worldPositionStays makes the row take the container's layout
            // instead of keeping the prefab's world placement.
            if (achivementContainer != null)
                go.transform.SetParent(achivementContainer.transform, false);
        }

    }

    /// <summary>
    /// Adds one step of progress to the named achievement through AchievementUpdater, which saves
    /// it and refreshes the matching row.
    /// </summary>
    private void LevelUp(string achivementname)
    {
        AchievementUpdater.Instance.Add(achivementname, 1);
    }

    private void Update()
    {
        // The label is only rewritten when GlobalConstant.money has changed, for example after
        // AchievementItem.ClaimBtn stores the new coin total there.
        if (tempMony != GlobalConstant.money)
        {
            tempMony = GlobalConstant.money;
            if (money != null)
            {
                money.text = GlobalConstant.money + "";
            }
        }
        // The badge is hidden at zero and shown for any other count, checked every frame.
        if (GlobalConstant.notificationCount == 0)
        {
  
            notificationCircle.SetActive(false);
        }
        else
        {
            if (!notificationCircle.activeSelf)
            {
                print("kkjk");
                notificationCircle.SetActive(true);
            }
        }
        if (tempNotificationCount != GlobalConstant.notificationCount)
        {
            tempNotificationCount = GlobalConstant.notificationCount;
            notificationCircleText.text = GlobalConstant.notificationCount + "";
        }
    }

    ///<summary>
    /// achivement Panel 
    ///</summary>
    public void Close()
    {
        achivementPannel.SetActive(false);
    }

    public void AchivemetBtn()
    {
        achivementPannel.SetActive(true);
    }
}
