/*
 * Tests of the achievement list: List builds an AchievementManager from name/target pairs with a
 * row prefab of Text and Image components, and each test first seeds progress and claim flags in
 * Data.Instance, then drives game events or a claim and checks each row's texts, icon, bar and
 * claim button plus the manager's badge and money text. The notification count lives in
 * GlobalConstant, and several updates land only on the next Engine.Step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : StoreSceneTest
{
    static readonly Sprite Done = new Sprite(), Todo = new Sprite();

    // the list with its row prefab (full bar as an Image starts, hidden claim button); rewards 250, 500, 750...
    static AchievementManager List(params (string name, float target)[] a)
    {
        AchievementItem row = new GameObject().AddComponent<AchievementItem>();
        GameObject r = row.gameObject;
        (row.name, row.Description, row.rewardText, row.image, row.progressSlider) = (Add<Text>(r), Add<Text>(r), Add<Text>(r), Add<Image>(r), Add<Image>(r));
        row.claimBtn = Add<Image>(r).gameObject;
        row.claimBtn.SetActive(false);
        AchievementManager m = Make<AchievementManager>();
        m.achivementPrefeb = Engine.Prefab(r);
        // Reward is 250 * (index + 1) and description "d" + index, e.g. the third entry gets 750
        // and d2.
        m.Achievements = a.Select((x, i) => new Achievement { Name = x.name, Description = "d" + i, RewardPoints = 250 * (i + 1), TargetProgress = x.target, IconComplete = Done, IconIncomplete = Todo }).ToArray();
        (m.achivementContainer, m.notificationCircle, m.achivementPannel) = (new GameObject(), Off(), Off());
        (m.money, m.notificationCircleText) = (Add<Text>(m.gameObject), Add<Text>(m.gameObject));
        m.gameObject.SetActive(true);
        // The tests read rows, badge and money right after these two frames.
        Engine.Step();
        Engine.Step();
        return m;
    }

    static float Progress(string name) => Data.Instance.GetAchievementProgressData(name);

    [Fact]
    public void J02_ListShowsOneRowPerAchievementWithStateBadgeAndMoney()
    {
        Data.Instance.SetAchievementProgressData("DIE 10 TIME", 12);
        Data.Instance.SetAchievementProgressData("UNLOCK 2ND CAR", 1);
        // Claim flags use the name with an is prefix; this marks the car achievement as already
        // claimed.
        Data.Instance.SetAchievemenClaim("isUNLOCK 2ND CAR", true);
        Data.Instance.SetAchievementProgressData("KILL 5", 2);
        AchievementManager m = List(("DIE 10 TIME", 10), ("UNLOCK 2ND CAR", 1), ("KILL 5", 5));
        var rows = m.achivementList;
        Assert.Equal(rows, Enumerable.Range(0, 3).Select(i => m.achivementContainer.transform.GetChild(i).GetComponent<AchievementItem>()));
        Assert.Equal(new[] { "DIE 10 TIME", "UNLOCK 2ND CAR", "KILL 5" }, rows.Select(r => r.name.text));
        Assert.Equal(new[] { "d0", "d1", "d2" }, rows.Select(r => r.Description.text));
        Assert.Equal(new[] { "250", "500", "750" }, rows.Select(r => r.rewardText.text));
        Assert.Equal(new[] { Done, Done, Todo }, rows.Select(r => r.image.sprite));
        Assert.Equal(new[] { true, false, false }, rows.Select(r => r.claimBtn.activeSelf));
        Assert.Equal(1, GlobalConstant.notificationCount);
        Assert.True(m.notificationCircle.activeSelf);
        Assert.Equal("1", m.notificationCircleText.text);

        // Money text follows GlobalConstant.money on the next frame, not at once.
        GlobalConstant.money = 700;
        Engine.Step();
        Assert.Equal("700", m.money.text);
        m.AchivemetBtn();
        Assert.True(m.achivementPannel.activeSelf);
        m.Close();
        Assert.False(m.achivementPannel.activeSelf);
    }

    [Fact]
    public void J03_PoolDeathsAndTheSecondCarAddProgressUpToTheTarget()
    {
        Data.Instance.SetCoins(300);
        Store();
        ObjectSelection g = Garage();
        // A target of 1.5 makes one death fill two thirds of the bar and the second reach it.
        AchievementManager m = List(("DIE 10 TIME", 1.5f), ("UNLOCK 2ND CAR", 1));
        AchievementItem die = m.achivementList[0], car = m.achivementList[1];
        Collider truck = new GameObject().AddComponent<SphereCollider>();
        truck.tag = "Vehicle";
        GameObject Die()
        {
            Pool p = Make<Pool>();
            p.gameObject.SetActive(true);
            p.gameObject.SendMessage("OnTriggerEnter", truck);
            return p.gameObject;
        }

        // one life counts once however often it is hit
        Die().SendMessage("OnTriggerEnter", truck);
        Assert.Equal(1, Progress("DIE 10 TIME"));
        // One of 1.5 gives a bar of about 0.6667, compared to four decimals.
        Assert.Equal(1 / 1.5f, die.progressSlider.fillAmount, 4);
        Assert.False(die.claimBtn.activeSelf);
        Assert.Same(Todo, die.image.sprite);
        // Two deaths pass 1.5: the bar stops at 1 and the button and Done icon appear.
        Die();
        Assert.Equal(1f, die.progressSlider.fillAmount);
        Assert.True(die.claimBtn.activeSelf);
        Assert.Same(Done, die.image.sprite);
        Assert.Equal(0f, car.progressSlider.fillAmount);
        Engine.Step();
        Assert.True(m.notificationCircle.activeSelf);
        Assert.Equal("1", m.notificationCircleText.text);

        // Buying car 1 in the garage completes UNLOCK 2ND CAR, a second unclaimed achievement, so
        // the badge reads 2 after the next frame.
        g.VehicleSelectBtn(1);
        g.Buy();
        Assert.Equal(1, Progress("UNLOCK 2ND CAR"));
        Assert.True(car.claimBtn.activeSelf);
        Engine.Step();
        Assert.Equal("2", m.notificationCircleText.text);
        // past the target nothing more is counted
        Die();
        // Progress is still saved as 3, but the finished achievement adds no further notification,
        // so the count stays 2.
        Assert.Equal(3, Progress("DIE 10 TIME"));
        Assert.Equal(2, GlobalConstant.notificationCount);
    }

    [Fact]
    public void J04_ClaimPaysTheRewardSavesItAndClearsTheBadge()
    {
        Data.Instance.SetCoins(100);
        Data.Instance.SetAchievementProgressData("DIE 10 TIME", 10);
        Data.Instance.SetAchievementProgressData("KILL 5", 1);
        GameUI ui = Make<GameUI>();
        ui.panels.money = Add<Text>(ui.gameObject);
        ui.gameObject.SetActive(true);
        AchievementManager m = List(("DIE 10 TIME", 10), ("KILL 5", 4));
        AchievementItem row = m.achivementList[0];
        // 10 of 10 fills the bar; 1 of 4 gives 0.25.
        Assert.Equal(new[] { 1f, 0.25f }, m.achivementList.Select(r => r.progressSlider.fillAmount));

        // Claiming adds the first reward, 250, to 100 coins: 350 in the save, GlobalConstant.money
        // and the GameUI text, with the is-prefixed flag stored and the notification gone.
        row.ClaimBtn();
        Assert.Equal(350, Data.Instance.GetCoins());
        Assert.Equal(350, GlobalConstant.money);
        Assert.Equal("350", ui.panels.money.text);
        Assert.True(Data.Instance.GetAchievemenClaim("isDIE 10 TIME"));
        Assert.Equal(0, GlobalConstant.notificationCount);
        Assert.False(row.claimBtn.activeSelf);
        Engine.Step();
        Assert.False(m.notificationCircle.activeSelf);
        Assert.Equal("350", m.money.text);
    }
}
