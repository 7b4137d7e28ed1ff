/*
 * Builds the player character with its scripts over a minimal level and checks health, pick-ups,
 * movement, sprinting, guns, gym props, fighting, shooting and swimming through trigger messages,
 * keys and axes. CityTest holds the helpers shared with the mission tests. Player() creates the
 * managers first and runs a frame, then assembles the player inactive and activates it only once
 * every field is set, so its scripts start with all references in place. There are eleven touch
 * zones, so every Gui() string is eleven letters long.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// scene parts shared by the player, enemy and mission tests
public abstract class CityTest : EngineTest
{
    protected static T On<T>(T c) where T : Component
    {
        // Activates the component's object and returns the component, so it can be used inline.
        c.gameObject.SetActive(true);
        return c;
    }

    protected static Collider Tagged(string tag)
    {
        // An object named and tagged with tag, with a sphere collider to pass in trigger messages.
        return new GameObject(tag) { tag = tag }.AddComponent<SphereCollider>();
    }

    protected static GameObject[] Objs(int n, bool on = true)
    {
        // The objects are named o0, o1 and so on.
        return Enumerable.Range(0, n).Select(i => { GameObject g = new GameObject("o" + i); g.SetActive(on); return g; }).ToArray();
    }

    // touch zones as letters: x hidden, o shown with its button, - untouched
    protected static string Gui()
    {
        return string.Concat(GameController.Instance.touchController.touchZones.Select(z => z.disableGui ? "x" : z.enableGetButton ? "o" : "-"));
    }

    // the level's managers, then the player character with its scripts, started in the given mode
    protected static GameObject Player(int mode = 0)
    {
        // The managers go first and a frame runs, so GameController.Instance, SoundManger.Instance
        // and GameUI.Instance are ready before the player starts.
        On(Make<GameControl>());
        GameController gc = Make<GameController>();
        gc.shootingModeHandler.Trucks = Objs(1);
        TouchController tc = gc.touchController = gc.gameObject.AddComponent<TouchController>();
        tc.touchZones = Enumerable.Range(0, 11).Select(i => new TouchZone()).ToArray();
        tc.sticks = new[] { new TouchStick() };
        gc.mainCamera = new GameObject("Cam") { tag = "MainCamera" }.AddComponent<Camera>();
        SoundManger s = Make<SoundManger>();
        // One AudioSource fills all four sound roles.
        s.tempSoundPlay = s.handsUpsoundSource = s.sourcePlaying = s.BreathingSource = s.gameObject.AddComponent<AudioSource>();
        GameUI ui = Make<GameUI>();
        ui.panels.money = ui.gameObject.AddComponent<Text>();
        On(gc); On(s); On(ui);
        Engine.Step();
        // The mode is set after the managers' start-up and before the player activates.
        GlobalConstant.Mode = mode;
        GameObject p = new GameObject("Player") { tag = "Player" };
        // The player is kept inactive while its components are added and wired.
        p.SetActive(false);
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        p.AddComponent<AudioSource>();
        p.AddComponent<HeadLookController>();
        ThirdPersonUserControl u = p.AddComponent<ThirdPersonUserControl>();
        u.GunsObjects = Objs(2, false);
        u.gymEquipment = Objs(3, false);
        u.swimingSoundSource = new GameObject("swim");
        u.firMuzzules = Objs(2, false).Select(g => new ThirdPersonUserControl.FireMuzzulle { firMuzzul = g }).ToArray();
        u.normalSpeed = 1;
        u.fastSpeed = 3;
        ArrowManager a = gc.arrowManager = p.AddComponent<ArrowManager>();
        a.arrow = new GameObject("arrow");
        // The bag is the arrow object itself, so showing or hiding one shows or hides the other.
        a.bag = a.arrow;
        a.target = a.arrow.transform;
        FightController f = p.AddComponent<FightController>();
        f.punchSound = f.kickSound = new[] { AudioClip.Create("hit", 10, 1, 10, false) };
        p.AddComponent<HealthController>();
        p.AddComponent<SwimmingController>().animator = p.AddComponent<Animator>();
        p.AddComponent<FootStepController>();
        gc.MainPlayer = p.transform;
        p.SetActive(true);
        Engine.Step();
        return p;
    }
}

public class PlayerTests : CityTest
{
    [Fact]
    public void J33_HitsWhileEnemiesFightHealthPackBelow100MoneyAndShopPoint()
    {
        GameObject p = Player();
        Collider fist = Tagged("EnemyfightingOrgan"), pack = Tagged("healthBag"), money = Tagged("money");
        // Outside an enemy fight a hit does nothing, and a health pack at full health is left in
        // place.
        p.SendMessage("OnTriggerEnter", fist);
        p.SendMessage("OnTriggerEnter", pack);
        Engine.Step();
        Assert.Equal(100, GlobalConstant.playerHealth);
        Assert.True(pack.gameObject);
        GlobalConstant.isEnemyFight = true;
        // During a fight a hit costs 1 health. The pack then restores health to 100 and is
        // removed, and the money pick-up is removed and pays 20, 30 or 40 coins, shown on the
        // panel.
        p.SendMessage("OnTriggerEnter", fist);
        Assert.Equal(99, GlobalConstant.playerHealth);
        p.SendMessage("OnTriggerEnter", pack);
        p.SendMessage("OnTriggerEnter", money);
        Engine.Step();
        Assert.Equal(100, GlobalConstant.playerHealth);
        Assert.False(pack.gameObject || money.gameObject);
        int coins = Data.Instance.GetCoins();
        Assert.Contains(coins, new[] { 20, 30, 40 });
        Assert.Equal(coins.ToString(), GameUI.Instance.panels.money.text);
        p.SendMessage("OnTriggerStay", Tagged("GunShopingPoint"));
        Assert.True(GlobalConstant.isOnGunShopingPoint);
        // Any trigger exit clears the gun-shop flag; here it is the fist's.
        p.SendMessage("OnTriggerExit", fist);
        Assert.False(GlobalConstant.isOnGunShopingPoint);
    }

    [Fact]
    public void J33_DeathAtZeroEndsTheGame()
    {
        GameObject p = Player();
        // With health at 1 and a fight on, one hit reaches 0, which sets game over and the death
        // animation and disables the control and head-look scripts.
        GlobalConstant.playerHealth = 1;
        GlobalConstant.isEnemyFight = true;
        Engine.Step();
        Assert.False(GlobalConstant.isGameOver);
        p.SendMessage("OnTriggerEnter", Tagged("EnemyfightingOrgan"));
        Engine.Step();
        Assert.True(GlobalConstant.isGameOver && p.GetComponent<Animator>().GetBool("isDead"));
        Assert.False(p.GetComponent<ThirdPersonUserControl>().enabled || p.GetComponent<HeadLookController>().enabled);
    }

    [Fact]
    public void J37_MovesAlongTheCameraAndSprintsWhileStaminaLasts()
    {
        GameObject p = Player();
        // Camera yaw 90 turns forward input toward +x; normalSpeed 1 covers 1 unit in 1 s.
        GameController.Instance.mainCamera.transform.rotation = Quaternion.Euler(30, 90, 0);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal(1, p.transform.position.x, 3);
        Engine.SetAxis("Vertical", 0);
        // With Vertical back at 0, holding LeftShift with stamina 5 still moves the player 3 units
        // in 1 s (fastSpeed 3), from x = 1 to x = 4.
        Engine.SetKey(KeyCode.LeftShift, true);
        GlobalConstant.playerStamina = 5;
        Engine.Run(1);
        Assert.Equal(4, p.transform.position.x, 3);
        Assert.True(GlobalConstant.isFastRunnig && p.GetComponent<Animator>().GetBool("isRunFast"));
        // At zero stamina the sprint ends and the player stays at x = 4.
        GlobalConstant.playerStamina = 0;
        Engine.Run(1);
        Assert.Equal(4, p.transform.position.x, 3);
        Assert.False(GlobalConstant.isFastRunnig);
    }

    [Fact]
    public void J37_GunSwitchFireFlashAfterWindUpAndBackToFists()
    {
        GameObject p = Player();
        ThirdPersonUserControl u = p.GetComponent<ThirdPersonUserControl>();
        GameObject flash = u.firMuzzules[1].firMuzzul;
        // Gun 1 is the only one owned, so B selects it and turns on the shoot controls.
        Data.Instance.SetPurchaseGunsList(new[] { 1 });
        Engine.SetKey(KeyCode.B, true);
        Engine.Step();
        Engine.SetKey(KeyCode.B, false);
        Assert.True(GlobalConstant.isShootControlOn && u.GunsObjects[1].activeSelf && !u.GunsObjects[0].activeSelf);
        Assert.Equal("oox--xx-o--", Gui());
        Engine.SetKey(KeyCode.V, true);
        // After 0.7 s of V the shooting pose is on, but the muzzle flash has not shown yet.
        Engine.Run(0.7f);
        Assert.True(GlobalConstant.shootPos && p.GetComponent<Animator>().GetBool("isShooting"));
        Assert.False(flash.activeSelf);
        // Over the next 30 frames the flash appears at least once and is never on for two frames
        // in a row.
        bool[] on = Enumerable.Range(0, 30).Select(i => { Engine.Step(); return flash.activeSelf; }).ToArray();
        Assert.Contains(true, on);
        Assert.DoesNotContain(true, on.Zip(on.Skip(1), (a, b) => a && b));
        Engine.SetKey(KeyCode.V, false);
        // T drops the gun and the shooting flags and restores the fist layout.
        Engine.SetKey(KeyCode.T, true);
        Engine.Step();
        Assert.False(GlobalConstant.shootPos || GlobalConstant.isShootControlOn || flash.activeSelf || u.GunsObjects[1].activeSelf);
        Assert.Equal("xxo--oo-x--", Gui());
    }

    [Fact]
    public void J37_GymPropsExitDanceAndGunHelpers()
    {
        GameObject p = Player();
        ThirdPersonUserControl u = p.GetComponent<ThirdPersonUserControl>();
        // With both gym flags set, all three props show. L and K then clear both flags, hide the
        // props and touch zone 10, re-enable the stick and start the dance.
        GlobalConstant.isBicepEquipment = GlobalConstant.isWeightEquipment = true;
        Engine.Step();
        Assert.All(u.gymEquipment, g => Assert.True(g.activeSelf));
        Engine.SetKey(KeyCode.L, true);
        Engine.SetKey(KeyCode.K, true);
        Engine.Step();
        Assert.All(u.gymEquipment, g => Assert.False(g.activeSelf));
        Assert.False(GlobalConstant.isBicepEquipment || GlobalConstant.isWeightEquipment);
        Assert.Equal("x", Gui().Substring(10));
        Assert.True(GameController.Instance.touchController.sticks[0].enableGetAxis && p.GetComponent<Animator>().GetBool("isDance"));
        GlobalConstant.CurrrentGun = 1;
        // GunShow shows the current gun only while shoot control is on. GunHide also hides the
        // bag. HideAllGuns hides the gun with shoot control off.
        u.GunShow();
        Assert.False(u.GunsObjects[1].activeSelf);
        GlobalConstant.isShootControlOn = true;
        u.GunShow();
        Assert.True(u.GunsObjects[1].activeSelf);
        u.GunHide();
        Assert.False(u.GunsObjects[1].activeSelf || p.GetComponent<ArrowManager>().bag.activeSelf);
        u.GunShow();
        GlobalConstant.isShootControlOn = false;
        u.HideAllGuns();
        Assert.False(u.GunsObjects[1].activeSelf);
    }

    [Fact]
    public void J37_Mode3StartsWithTheFirstBoughtGunFacingTheCamera()
    {
        // The bought guns are listed as 1 then 0, so mode 3 starts with gun 1, the first entry,
        // with shoot controls on and the SMG pose.
        Data.Instance.SetPurchaseGunsList(new[] { 1, 0 });
        GameObject p = Player(3);
        ThirdPersonUserControl u = p.GetComponent<ThirdPersonUserControl>();
        Assert.True(GlobalConstant.isShootControlOn && GlobalConstant.isChangeControllToFire);
        Assert.Equal(1, GlobalConstant.CurrrentGun);
        Assert.True(u.GunsObjects[1].activeSelf && !u.GunsObjects[0].activeSelf && p.GetComponent<Animator>().GetBool("isSMGun"));
        Assert.Equal("o----------", Gui());
        // With the camera at yaw 80, the player ends at yaw 90 after a frame.
        GameController.Instance.mainCamera.transform.rotation = Quaternion.Euler(0, 80, 0);
        Engine.Step();
        Assert.Equal(90, p.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void J38_PunchAndKickHoldTheAttackFlagForTheirTimes()
    {
        GameObject p = Player();
        Animator a = p.GetComponent<Animator>();
        Engine.SetKey(KeyCode.X, true);
        Engine.Step();
        Engine.SetKey(KeyCode.X, false);
        Assert.True(a.GetBool("isPunch") && GlobalConstant.isAttack);
        // The punch flag holds through 1.3 s and is gone by 1.4 s.
        Engine.Run(1.3f);
        Assert.True(GlobalConstant.isAttack);
        Engine.Run(0.1f);
        Assert.False(a.GetBool("isPunch") || GlobalConstant.isAttack);
        Engine.SetKey(KeyCode.Z, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Z, false);
        // A kick sets exactly one of the two kick flags. The attack holds through 0.6 s with its
        // sound playing and is cleared by 0.9 s.
        Assert.True(GlobalConstant.isAttack && a.GetBool("isKick") != a.GetBool("isKick2"));
        Engine.Run(0.6f);
        Assert.True(GlobalConstant.isAttack && p.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.3f);
        Assert.False(GlobalConstant.isAttack || a.GetBool("isKick") || a.GetBool("isKick2"));
    }

    [Fact]
    public void J39_KeyFFiresOneBulletFromTheCameraRemovedAfter2s()
    {
        // The shooter fires from the camera tagged MainCamera, which is placed at (0, 2, 0) and
        // turned to yaw 90.
        Camera cam = new GameObject("Cam") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 2, 0);
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        ShootingController s = Make<ShootingController>();
        s.bulletPrefab = Engine.Prefab(new GameObject("Bullet", typeof(Rigidbody)));
        On(s);
        Engine.SetKey(KeyCode.F, true);
        Engine.Run(0.1f);
        // Only the bullet has a Rigidbody here, so exactly one must exist after 0.1 s of F. It is
        // placed at the camera and moves at 10 along +x, the camera's forward direction.
        Rigidbody b = Assert.Single(Object.FindObjectsOfType<Rigidbody>());
        Assert.Equal(cam.transform.position, b.transform.position);
        Assert.Equal(10, b.velocity.x, 3);
        Engine.Run(2);
        // After 2 s more the bullet has been destroyed.
        Assert.False(b.gameObject);
    }

    [Fact]
    public void J40_PoolSwimsDrainsHealthAndWaterStepsAreMarked()
    {
        GameObject p = Player();
        // normalSpeed 0 leaves only swimming to move the player.
        p.GetComponent<ThirdPersonUserControl>().normalSpeed = 0;
        Collider pool = Tagged("pool");
        Engine.SetAxis("Vertical", 1);
        // After 22 frames in the pool the player is held at height 18, has moved 4.4 along z and
        // has lost 3 health, with gravity and head look off.
        for (int i = 0; i < 22; i++, Engine.Step()) p.SendMessage("OnTriggerStay", pool);
        Assert.Equal(18, p.transform.position.y);
        Assert.Equal(4.4, p.transform.position.z, 3);
        Assert.Equal(97, GlobalConstant.playerHealth);
        Assert.True(GlobalConstant.isSwmming && p.GetComponent<ThirdPersonUserControl>().swimingSoundSource.activeSelf);
        Assert.False(p.GetComponent<Rigidbody>().useGravity || p.GetComponent<HeadLookController>().enabled);
        p.SendMessage("OnTriggerExit", pool);
        float hp = GlobalConstant.playerHealth;
        // Out of the pool, health stops draining, and the swimming state, gravity and head look
        // are restored.
        Engine.Run(0.5f);
        Assert.Equal(hp, GlobalConstant.playerHealth);
        Assert.False(GlobalConstant.isSwmming || p.GetComponent<Animator>().GetBool("isSwimming"));
        Assert.True(p.GetComponent<Rigidbody>().useGravity && p.GetComponent<HeadLookController>().enabled);
        // Water triggers set and then clear the walk-on-water flag.
        p.SendMessage("OnTriggerEnter", Tagged("water"));
        Assert.True(GlobalConstant.isWalkOnWater);
        p.SendMessage("OnTriggerExit", Tagged("water"));
        Assert.False(GlobalConstant.isWalkOnWater);
    }
}
