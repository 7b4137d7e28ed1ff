/*
 * Exercises the guide points (GuideText) that drive the city missions: dialogue, passenger, weapon
 * pick-up, gym, house and exercise points, plus the dialogue controller and the typing texts.
 * Point() builds one point on top of parts shared by every point in a test, applies the caller's
 * flags before activating it, and runs a frame. Enter() then fires the point's trigger with the
 * player or the player car. Most effects are checked right after entry and again after
 * Engine.Run(3.1f), once the delayed part of the point has happened.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : CityTest
{
    /// <summary>
    /// These fields hold the player, guide controller, interior, parked car, spot and traffic; they
    /// are made by the first Point() call in a test and reused by later ones.
    /// </summary>
    Transform player;
    GameObject inside;
    GuidController guide;
    Rigidbody car;
    Transform spot;
    CreateAI traffic;

    // a guide point of the city, its shared parts (dialogue panel, fade, interior, parked car, spot) made once
    GuideText Point(Action<GuideText> set)
    {
        // Only the first point of a test builds the shared parts, so a door and its exit act on
        // the same interior, car and city.
        if (player == null)
        {
            player = Player().transform;
            // The city root is a plain object named City, registered as the complete scene, so
            // tests can watch it being switched off and on.
            GameController.Instance.CompleteScene = new GameObject("City");
            guide = Make<GuidController>();
            guide.sentence = guide.gameObject.AddComponent<Text>();
            guide.guidPannel = Objs(1, false)[0];
            guide.mainControl = Objs(1)[0];
            guide.btnContinue = Objs(1)[0];
            guide.btnSkip = Objs(1)[0];
            On(guide);
            inside = Objs(1, false)[0];
            car = new GameObject("car").AddComponent<Rigidbody>();
            traffic = new GameObject().AddComponent<CreateAI>();
            spot = new GameObject("spot").transform;
            // The spot at (5, 0, 5) facing yaw 90 serves as both the exercise position and the
            // player position, so moved players are checked against it.
            spot.position = new Vector3(5, 0, 5);
            spot.rotation = Quaternion.Euler(0, 90, 0);
        }
        GuideText g = Make<GuideText>();
        g.gameObject.AddComponent<SphereCollider>();
        g.particle = Objs(1)[0];
        g.guidController = guide;
        g.mapIcon = new GameObject().AddComponent<bl_MiniMapItem>();
        FadeInFadeOut f = g.fadeInOut = Make<FadeInFadeOut>();
        f.whiteScreen = f.gameObject.AddComponent<Image>();
        On(f);
        // There is one inactive next point; tests expect an entered point to switch it on.
        g.nextPoint = Objs(1, false);
        g.touchControl = GameController.Instance.touchController;
        g.gameController = GameController.Instance;
        g.creatAI = traffic;
        g.cars = new[] { car };
        g.exercisePoint = g.playerPosition = new[] { spot };
        g.GymInterior = g.clubInterior = g.houseInetrior = inside;
        g.soundManager = SoundManger.Instance;
        // All flags start off. set() turns on only the ones the test needs, before the point is
        // activated and stepped.
        g.isDialoguePoint = false;
        set(g);
        On(g);
        Engine.Step();
        return g;
    }

    static CarComponents PlayerCar()
    {
        // The player car is a sphere collider tagged P_Vehicle that carries CarComponents and
        // moves at velocity (1, 1, 1), so the stop on pick-up is visible.
        CarComponents c = Tagged("P_Vehicle").gameObject.AddComponent<CarComponents>();
        c.gameObject.AddComponent<Rigidbody>().velocity = Vector3.one;
        c.weaponBoxes = Objs(1, false)[0];
        c.door2nd = new GameObject("door").transform;
        // door2nd at (2, 0, 0) is where the picked-up passenger walks to.
        c.door2nd.position = new Vector3(2, 0, 0);
        return c;
    }

    static void Enter(GuideText g, Component who)
    {
        // Fires the point's trigger with the first collider on who: the player's capsule or the
        // car's sphere.
        g.SendMessage("OnTriggerEnter", who.GetComponent<Collider>());
    }

    static bool Kinematic(Component c)
    {
        return c.GetComponent<Rigidbody>().isKinematic;
    }

    [Fact]
    public void J41_DialoguePointPaysStopsThePlayerOpensNextPointsAndFades()
    {
        // A car activation controller with one shown trigger and one hidden purchase particle,
        // which the dialogue point swaps.
        CarActivationController show = new GameObject().AddComponent<CarActivationController>();
        show.triggerHandler = Objs(1);
        show.ParticleBuy = Objs(1, false);
        GuideText g = Point(p =>
        {
            p.isDialoguePoint = p.isMoneyRecieve = p.isPizzaShop = p.isShowRoomPoint = p.isFadeScreen = p.isMainControl = true;
            p.Id = 4;
            p.sentenceList = new[] { "Hi" };
            p.carActivationController = show;
        });
        // The bag is switched off first so the test can see the point turn it back on.
        player.GetComponent<ArrowManager>().bag.SetActive(false);
        Enter(g, player);
        // Entering records achievement point 4 (the point's Id), starts guide mode, freezes the
        // player, and hides the point's icon, particle and collider.
        Assert.True(Data.Instance.GetAchivementPoint(4) && GlobalConstant.isguide && Kinematic(player));
        Assert.False(g.mapIcon.shown || g.particle.activeSelf || g.GetComponent<SphereCollider>().enabled);
        Assert.True(guide.guidPannel.activeSelf && guide.btnSkip.activeSelf && g.nextPoint[0].activeSelf);
        Assert.Same(g.nextPoint[0].transform, player.GetComponent<ArrowManager>().target);
        // The money-receive flag pays 200 coins, which also appear on the money panel.
        Assert.Equal(200, Data.Instance.GetCoins());
        Assert.Equal("200", GameUI.Instance.panels.money.text);
        Assert.True(player.GetComponent<ArrowManager>().bag.activeSelf && show.ParticleBuy[0].activeSelf);
        Assert.False(show.triggerHandler[0].activeSelf);
        Engine.Run(3.1f);
        Assert.Equal("--ooooo--x-", Gui());
    }

    [Fact]
    public void J41_PassengerPickUpAndDropPoints()
    {
        GuideText pick = Point(p => p.isPassengerPoint = p.isMoneyRecieve = true), drop = Point(p => p.isPassengerDrop = p.isArrowHide = true);
        AIPassenger man = Make<AIPassenger>();
        // The passenger starts disabled so the test can see pick-up enable it.
        man.enabled = false;
        man.animator = man.gameObject.AddComponent<Animator>();
        man.rigidBody = man.gameObject.AddComponent<Rigidbody>();
        man.navMeshAgent = man.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
        pick.aiPassenger = On(man);
        CarComponents c = PlayerCar();
        Enter(pick, c);
        Assert.False(pick.mapIcon.shown || pick.particle.activeSelf || pick.GetComponent<SphereCollider>().enabled);
        Assert.True(Kinematic(c) && pick.nextPoint[0].activeSelf && GlobalConstant.passengerInCar && GlobalConstant.isTagChanged);
        // Pick-up zeroes the car's velocity and freezes it, sets the passenger flags, pays 200
        // coins and points the arrow at the next point.
        Assert.Equal(Vector3.zero, c.GetComponent<Rigidbody>().velocity);
        Assert.Equal(200, Data.Instance.GetCoins());
        Assert.Same(pick.nextPoint[0].transform, GameController.Instance.arrowManager.target);
        Assert.True(man.enabled && man.navMeshAgent.enabled && man.animator.GetBool("walk"));
        Engine.Step();
        // After a frame the passenger's agent is heading for the car's second door.
        Assert.Equal(c.door2nd.position, man.navMeshAgent.destination);
        // The passenger is disabled again so the drop point's re-enabling can be seen.
        man.enabled = false;
        Enter(drop, c);
        Assert.True(man.enabled);
        // Dropping off clears both passenger flags and hides the arrow.
        Assert.False(GlobalConstant.passengerInCar || GlobalConstant.isTagChanged || player.GetComponent<ArrowManager>().arrow.activeSelf);
    }

    [Fact]
    public void J41_WeaponPickUpPointLoadsTheCarAndFreesItAfterTheFade()
    {
        GuideText g = Point(p => p.isWeaoponPickUpPoint = p.isFadeScreen = true);
        CarComponents c = PlayerCar();
        Enter(g, c);
        // Entry loads the weapon boxes and freezes the car; 3.1 s later the car is free to move
        // again.
        Assert.True(c.weaponBoxes.activeSelf && Kinematic(c));
        Engine.Run(3.1f);
        Assert.False(Kinematic(c));
    }

    [Fact]
    public void J41_GymDoorInAndOut()
    {
        GuideText door = Point(p => p.isGymDoor = true), exit = Point(p => p.isGymDoorExit = true);
        // gun is the player's first gun object; shoot control is turned on, and a frame is run,
        // before the player enters the door.
        GameObject city = GameController.Instance.CompleteScene, gun = player.GetComponent<ThirdPersonUserControl>().GunsObjects[0];
        GlobalConstant.isShootControlOn = true;
        Engine.Step();
        Enter(door, player);
        // Entering the gym door drops shoot control and hides the gun at once.
        Assert.False(GlobalConstant.isShootControlOn || gun.activeSelf);
        Assert.True(door.nextPoint[0].activeSelf);
        Engine.Run(3.1f);
        Assert.Equal("xxxxxxx-x--", Gui());
        // After 3.1 s the door point and city are off, traffic is disabled, the interior is on,
        // the parked car is frozen and the player stands at the spot.
        Assert.False(door.gameObject.activeSelf || city.activeSelf || traffic.enabled);
        Assert.True(inside.activeSelf && car.isKinematic);
        Assert.Equal(spot.position, player.position);
        // The player is moved off the spot so the exit's move back to it can be seen.
        player.position = Vector3.zero;
        Enter(exit, player);
        Engine.Run(3.1f);
        // Leaving reverses each change: the interior goes off, the city and traffic come back, the
        // car is free, the arrow aims at the exit's next point and the player is at the spot
        // again.
        Assert.False(exit.gameObject.activeSelf || inside.activeSelf || car.isKinematic);
        Assert.True(city.activeSelf && traffic.enabled && exit.nextPoint[0].activeSelf);
        Assert.Same(exit.nextPoint[0].transform, player.GetComponent<ArrowManager>().target);
        Assert.Equal(spot.position, player.position);
    }

    [Fact]
    public void J41_HouseDoorsInAndOut()
    {
        GuideText enter = Point(p => p.isDoorPoint = p.isEnterDoor = true), leave = Point(p => p.isDoorPoint = p.isExitDoor = true);
        GameController gc = GameController.Instance;
        // The open-world environment is set to the same City object, so the house exit must leave
        // CompleteScene pointing at it.
        GameObject city = gc.openWorldHandler.enviorment = gc.CompleteScene;
        Enter(enter, player);
        Assert.True(car.isKinematic);
        Engine.Run(3.1f);
        Assert.True(inside.activeSelf && enter.nextPoint[0].activeSelf);
        Assert.False(enter.gameObject.activeSelf || city.activeSelf);
        Assert.Equal(spot.position, player.position);
        player.position = Vector3.zero;
        Enter(leave, player);
        Engine.Run(3.1f);
        Assert.False(inside.activeSelf || leave.gameObject.activeSelf || car.isKinematic);
        Assert.True(city.activeSelf && leave.nextPoint[0].activeSelf);
        Assert.Same(city, gc.CompleteScene);
        // After leaving, the parked car sits at height 0.3.
        Assert.Equal(0.3f, car.transform.position.y, 3);
        Assert.Equal(spot.position, player.position);
    }

    [Fact]
    public void J41_ExercisePointPlacesThePlayerOnTheBicepProps()
    {
        GuideText g = Point(p => p.isExercisePoint = p.isBicep = true);
        Enter(g, player);
        Assert.True(g.nextPoint[0].activeSelf);
        Engine.Run(3.1f);
        Assert.Equal("xxxxxxx-xxo", Gui());
        // After 3.1 s the stick's axis is off, the player stands at the spot facing the spot's yaw
        // of 90, the bicep animation runs, and the first two of the three gym props are shown.
        Assert.False(GameController.Instance.touchController.sticks[0].enableGetAxis);
        Assert.Equal(spot.position, player.position);
        Assert.Equal(90, player.eulerAngles.y, 2);
        GameObject[] props = player.GetComponent<ThirdPersonUserControl>().gymEquipment;
        Assert.True(player.GetComponent<Animator>().GetBool("exbicep") && props[0].activeSelf && props[1].activeSelf);
    }

    [Fact]
    public void J42_DialogueTypesSkipsContinuesAndGivesControlBack()
    {
        // Two sentences let both continue and skip be tested; the dialogue camera starts off.
        GuideText g = Point(p =>
        {
            p.isDialoguePoint = true;
            p.sentenceList = new[] { "Hi", "Go on" };
            p.dailougeCamera = Objs(1, false)[0];
        });
        Enter(g, player);
        // Text types letter by letter: only H shows at entry, and the full Hi shows after 0.1 s,
        // when continue replaces skip.
        Assert.Equal("H", guide.sentence.text);
        Assert.False(guide.mainControl.activeSelf || GameController.Instance.mainCamera.enabled);
        Engine.Run(0.1f);
        Assert.Equal("Hi", guide.sentence.text);
        Assert.True(guide.btnContinue.activeSelf && !guide.btnSkip.activeSelf);
        // Continue starts the next sentence, so G shows and skip returns.
        guide.ContinueButton();
        Assert.Equal("G", guide.sentence.text);
        Assert.True(guide.btnSkip.activeSelf && !guide.btnContinue.activeSelf);
        // Skip completes the sentence within a frame.
        guide.skipBtn();
        Engine.Step();
        Assert.Equal("Go on", guide.sentence.text);
        Assert.True(guide.btnContinue.activeSelf && !guide.btnSkip.activeSelf);
        // Continue on the last sentence closes the panel and camera, frees the player, ends guide
        // mode, restores the main control and camera, and resets turn to 0.
        guide.ContinueButton();
        Assert.False(guide.guidPannel.activeSelf || g.dailougeCamera.activeSelf || Kinematic(player) || GlobalConstant.isguide);
        Assert.True(guide.mainControl.activeSelf && GameController.Instance.mainCamera.enabled);
        Assert.Equal(0, guide.turn);
        // A second point that reuses the camera checks that ExitButton, pressed mid-dialogue,
        // closes everything the same way.
        GuideText h = Point(p => (p.isDialoguePoint, p.sentenceList, p.dailougeCamera) = (true, new[] { "A", "B" }, g.dailougeCamera));
        Enter(h, player);
        guide.ContinueButton();
        guide.ExitButton();
        Assert.False(guide.guidPannel.activeSelf || g.dailougeCamera.activeSelf || Kinematic(player) || GlobalConstant.isguide);
        Assert.True(guide.mainControl.activeSelf && guide.turn == 0);
    }

    [Fact]
    public void J43_TextsTypeAndGameOverReloadsTheLevel()
    {
        // The build list lets GamePlay be loaded, and later reloaded, by name.
        Engine.buildScenes.AddRange(new[] { "Menu", "GamePlay" });
        SceneManager.LoadScene("GamePlay");
        string loaded = null;
        // The handler is registered after the first load, so loaded records only the reload.
        SceneManager.sceneLoaded += (s, m) => loaded = s.name;
        TypeWriter t = Make<TypeWriter>();
        GameOvertTextType o = t.gameObject.AddComponent<GameOvertTextType>();
        t.txt = t.gameObject.AddComponent<Text>();
        o.txt = new GameObject().AddComponent<Text>();
        t.txt.text = "Hello";
        o.txt.text = "Over";
        On(t);
        // Both texts start with their first letter. After 0.3 s the main text is complete while
        // the game-over text shows two letters, so the game-over text types more slowly.
        Assert.Equal("H", t.txt.text);
        Assert.Equal("O", o.txt.text);
        Engine.Run(0.3f);
        Assert.Equal("Hello", t.txt.text);
        Assert.Equal("Ov", o.txt.text);
        Engine.Run(0.4f);
        Assert.Equal("Over", o.txt.text);
        // The reload comes between 2.7 s and 2.9 s after start, and by then the game-over text
        // object has been destroyed.
        Engine.Run(2);
        Assert.Null(loaded);
        Engine.Run(0.2f);
        Assert.Equal("GamePlay", loaded);
        Assert.False(o);
    }
}
