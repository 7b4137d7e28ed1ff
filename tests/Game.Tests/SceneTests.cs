/*
 * Drives level-end, hazard, intro and scene-switch behaviours through a simulated engine. It sends
 * Unity messages such as OnTriggerEnter directly and advances time with Engine.Step and
 * Engine.Run. Each test builds its scene from bare GameObjects, wires the serialized fields by
 * hand, then activates components with On so their startup code sees that wiring. Results are read
 * back from GlobalConstant and Data.Instance, and some flags are reset midway so a later assertion
 * isolates the next behaviour. Timed checks bracket each delay with one run just short of it and
 * one just past it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : EngineTest
{
    /// <summary>
    /// Builds a GameObject with the given tag and active state; inactive ones stand in for panels
    /// or cameras whose later activation is what gets asserted.
    /// </summary>
    static GameObject Obj(bool on, string tag = "Untagged")
    {
        GameObject g = new GameObject { tag = tag };
        g.SetActive(on);
        return g;
    }

    /// <summary>
    /// Gives an active tagged collider to pass as the other argument of trigger and collision
    /// messages, since the behaviours under test branch on that tag.
    /// </summary>
    static Collider Hit(string tag) => Obj(true, tag).AddComponent<Collider>();

    /// <summary>
    /// Activates the component's GameObject only after its fields are assigned, so startup code
    /// runs against the wiring, and returns the component for chaining.
    /// </summary>
    static T On<T>(T c) where T : Component
    {
        c.gameObject.SetActive(true);
        return c;
    }

    [Fact]
    public void J48_ReachingTheWinOrSuccessPointWinsTheLevel()
    {
        Gamewin w = Make<Gamewin>();
        Rigidbody body = w.gameObject.AddComponent<Rigidbody>();
        // A "Cars" hit is the negative case: neither the success flag nor the kinematic freeze may
        // change.
        On(w).SendMessage("OnTriggerEnter", Hit("Cars"));
        Assert.False(GlobalConstant.isGameSuccess || body.isKinematic);
        Collider win = Hit("win");
        w.SendMessage("OnTriggerEnter", win);
        Assert.True(GlobalConstant.isGameSuccess && body.isKinematic && !win.gameObject.activeSelf);

        // Cleared so that the success point's own trigger, not the earlier win, is what makes the
        // later assertion pass.
        GlobalConstant.isGameSuccess = false;
        GameSuccessPoint p = Make<GameSuccessPoint>();
        (p.MainCamera, p.PointCamera, p.successPartcile) = (Obj(true), Obj(false), Obj(false));
        // A "Player" hit must leave the point camera off; only the following "vehicle_collider"
        // hit counts.
        On(p).SendMessage("OnTriggerEnter", Hit("Player"));
        Assert.False(GlobalConstant.isGameSuccess || p.PointCamera.activeSelf);
        p.SendMessage("OnTriggerEnter", Hit("vehicle_collider"));
        Assert.True(GlobalConstant.isGameSuccess && p.PointCamera.activeSelf && p.successPartcile.activeSelf && !p.MainCamera.activeSelf);
    }

    [Fact]
    public void J48_EachBottleBlastCountsAKillUntilTheTarget()
    {
        // With a target of two, the first blast must count without winning and the second must set
        // success.
        GlobalConstant.targetKill = 2;
        GameObject spark = Engine.Prefab(new GameObject("Spark"));
        BottleEffectController[] b = Enumerable.Range(0, 2).Select(i =>
        {
            BottleEffectController c = Make<BottleEffectController>();
            (c.paticleEffect, c.Pos) = (spark, Obj(true).transform);
            c.Pos.position = new Vector3(i, 2, 0);
            return On(c);
        }).ToArray();
        b[0].BottleBlast();
        Engine.Step();
        Assert.Equal(1, GlobalConstant.totalKill);
        // b[0] reads false once the bottle object has been destroyed, which the preceding
        // Engine.Step lets take effect.
        Assert.False(GlobalConstant.isGameSuccess || b[0]);
        // The spark clone appears at the bottle's Pos, here (0, 2, 0) for index 0.
        Assert.Equal(new Vector3(0, 2, 0), GameObject.Find("Spark(Clone)").transform.position);
        b[1].BottleBlast();
        Assert.True(GlobalConstant.isGameSuccess);
        // By 2.1 s the spark clone has been removed.
        Engine.Run(2.1f);
        Assert.Null(GameObject.Find("Spark(Clone)"));
    }

    [Fact]
    public void J49_TrafficHitWaterOrCarKnocksThePlayerOut()
    {
        hittraffic h = On(Make<hittraffic>());
        h.SendMessage("OnCollisionEnter", new Collision(Hit("Vehicle")));
        h.SendMessage("OnCollisionEnter", new Collision(Hit("Cars")));
        // After the two hits, game over is still false at 1.4 s and true by 1.6 s, so it is
        // delayed rather than immediate.
        Engine.Run(1.4f);
        Assert.False(GlobalConstant.isGameOver);
        Engine.Run(0.2f);
        Assert.True(GlobalConstant.isGameOver);

        // the pool: the achievement list holds "DIE 10 TIME" with a target of 10
        AchievementManager m = Make<AchievementManager>();
        m.Achievements = new[] { new Achievement { Name = "DIE 10 TIME" } };
        AchievementItem row = Make<AchievementItem>();
        (row.name, row.progressSlider, row.targetP) = (Add<Text>(row.gameObject), Add<Image>(row.gameObject), 10);
        row.name.text = "DIE 10 TIME";
        m.achivementList.Add(row);
        On(m);
        // Reset so that the pool's own triggers are what set game over below.
        GlobalConstant.isGameOver = false;
        GlobalConstant.playerdie = true;
        Pool pool = On(Make<Pool>());
        // Enabling the pool clears playerdie, which the true value set above makes visible.
        Assert.False(GlobalConstant.playerdie);
        // "P_Vehicle" is ignored; only the following "vehicle_collider" hit ends the game.
        pool.SendMessage("OnTriggerEnter", Hit("P_Vehicle"));
        pool.SendMessage("OnTriggerEnter", Hit("vehicle_collider"));
        Assert.True(GlobalConstant.playerdie && GlobalConstant.isGameOver);
        // One death is recorded against "DIE 10 TIME", and the row's slider shows 1 of its target
        // 10, a fill of 0.1.
        Assert.Equal((1f, 0.1f), (Data.Instance.GetAchievementProgressData("DIE 10 TIME"), row.progressSlider.fillAmount));
        GlobalConstant.isGameOver = false;
        pool.SendMessage("OnTriggerEnter", Hit("Player"));
        Assert.True(GlobalConstant.isGameOver);

        // the rider thrown off: limbs go limp, out of the vehicle
        RagdollController r = Make<RagdollController>();
        r.transform.SetParent(Obj(true).transform);
        r.playerRoot = Obj(true).transform;
        r.animator = r.gameObject.AddComponent<Animator>();
        Rigidbody limb = Add<Rigidbody>(r.playerRoot.gameObject);
        limb.isKinematic = true;
        Collider skin = limb.gameObject.AddComponent<Collider>();
        skin.enabled = false;
        // A "Cars" collision leaves the rider attached and animated; only "Vehicle" throws them
        // off.
        On(r).SendMessage("OnCollisionEnter", new Collision(Hit("Cars")));
        Assert.True(limb.isKinematic && r.animator.enabled && r.transform.parent);
        r.SendMessage("OnCollisionEnter", new Collision(Hit("Vehicle")));
        // Thrown: limbs become physical, the animator stops and the rider is unparented from the
        // vehicle.
        Assert.False(limb.isKinematic || r.animator.enabled || r.transform.parent);
        Assert.True(skin.enabled);
    }

    [Fact]
    public void J50_SkipButtonByFirstRunAndLoadingBarOpenGamePlay()
    {
        // Build order fixes the indices: Intro 0, GamePlay 1.
        Engine.buildScenes.AddRange(new[] { "Intro", "GamePlay" });
        SkipButtonControl s = Make<SkipButtonControl>();
        (s.skipButton, s.loadingPannel) = (Obj(true), Obj(false));
        s.timeline = s.gameObject.AddComponent<PlayableDirector>();
        s.loagingBar = Add<Image>(s.gameObject);
        s.loagingBar.fillAmount = 0;
        LevelLoader l = Make<LevelLoader>();
        (l.SkipButton, l.loadingPannel, l.loagingBar, l.timeline) = (s.skipButton, s.loadingPannel, s.loagingBar, Add<PlayableDirector>(l.gameObject));
        On(l);
        // LevelLoader holds the intro timeline paused as soon as it is enabled.
        Assert.Equal(PlayState.Paused, l.timeline.state);
        On(s);
        Engine.Step();
        // On the first run the skip button is hidden.
        Assert.False(s.skipButton.activeSelf);
        l.LoadScene();
        Assert.True(s.loadingPannel.activeSelf);
        Engine.Run(1f);
        // Loading takes more than 1 s: the active scene is still unnamed at 1 s and is GamePlay by
        // 2 s, with the first-run counter reading 1 afterwards.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(1f);
        Assert.Equal(("GamePlay", 1), (SceneManager.GetActiveScene().name, Data.Instance.GetFirestTimeRun()));

        // the next run: the intro can be skipped
        SceneManager.LoadScene("Intro");
        s = On(Make<SkipButtonControl>());
        (s.skipButton, s.loadingPannel, s.timeline, s.loagingBar) = (Obj(false), Obj(false), Add<PlayableDirector>(s.gameObject), Add<Image>(s.gameObject));
        s.loagingBar.fillAmount = 0;
        Engine.Step();
        Assert.True(s.skipButton.activeSelf);
        s.LoadScene();
        // Skipping shows the loading panel, hides the button and pauses the timeline before the
        // load completes.
        Assert.True(s.loadingPannel.activeSelf && !s.skipButton.activeSelf && s.timeline.state == PlayState.Paused);
        Engine.Run(2f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J51_SceneSwitchAfterItsTimeAndMenuButtons()
    {
        // Indices: Splash 0, Menu 1, Garage 2, GamePlay 3.
        Engine.buildScenes.AddRange(new[] { "Splash", "Menu", "Garage", "GamePlay" });
        SceneSwitch w = Make<SceneSwitch>();
        (w.time, w.scene) = (3, 2);
        On(w);
        Engine.Run(2.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);

        AdsTest a = Make<AdsTest>();
        (a.MainMenuPannel, a.selectionPannel) = (Obj(true), Obj(false));
        On(a).BtnSelection();
        Assert.True(a.selectionPannel.activeSelf && !a.MainMenuPannel.activeSelf);
        a.BtnMainMenu();
        Assert.True(a.MainMenuPannel.activeSelf && !a.selectionPannel.activeSelf);
        a.BtnGamePlay();
        // BtnGamePlay loads index 3, GamePlay.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J52_WhiteScreenFadesAndObjectsSwapTwoSecondsAfterFadeIn()
    {
        FadeInFadeOut f = Make<FadeInFadeOut>();
        f.whiteScreen = Add<Image>(f.gameObject);
        ScreenManager m = Make<ScreenManager>();
        GameObject both = Obj(true);
        (m.fadeInOut, m.ObjectOn, m.ObjectOf) = (f, new[] { Obj(false), both }, new[] { Obj(true), both });
        On(f);
        On(m);
        CanvasRenderer white = f.whiteScreen.canvasRenderer;
        // 2.5 s after enabling, the white screen is at half alpha.
        Engine.Run(2.5f);
        Assert.Equal(0.5f, white.GetAlpha(), 2);
        // Reset to transparent so that FadeIn's effect is measured from zero.
        white.SetAlpha(0);
        m.FadeIn();
        Engine.Run(1.9f);
        // FadeIn reaches full white by 1.9 s, but the object swap waits until just after 2 s.
        Assert.Equal(1f, white.GetAlpha());
        Assert.False(m.ObjectOn[0].activeSelf || !m.ObjectOf[0].activeSelf);
        Engine.Run(0.2f);
        Assert.True(m.ObjectOn[0].activeSelf);
        Assert.False(m.ObjectOf[0].activeSelf || both.activeSelf);
        // Six more seconds bring the screen back to transparent.
        Engine.Run(6f);
        Assert.Equal(0f, white.GetAlpha());
    }
}
