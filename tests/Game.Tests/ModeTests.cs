/*
 * Loads the game-play scene in each mode and checks that GameController activates only that mode's
 * objects, spawns the player prefab at the mode's position, aims the cameras and starts the right
 * music. Scene() sets the static mode, level and ramp globals and the saved selections before it
 * activates the sound manager, AI controller and game controller, because those values are read
 * during start-up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : EngineTest
{
    /// <summary>
    /// Two inactive objects, one per level index.
    /// </summary>
    static GameObject[] Offs() => new[] { Off(), Off() };

    static Transform At(float x)
    {
        Transform t = new GameObject().transform;
        t.position = new Vector3(x, 0, 0);
        return t;
    }

    // two prefabs of a kind (Car0, Car1...); the scene selects index 1 of each
    static GameObject[] Prefabs(string kind) => Enumerable.Range(0, 2).Select(i =>
    {
        // Each prefab has a Rigidbody, an InfoItem and CarComponents with camera distance 7; the
        // Man prefabs also carry an ArrowManager whose arrow is the prefab itself.
        GameObject g = new GameObject(kind + i);
        g.AddComponent<Rigidbody>();
        g.AddComponent<InfoItem>();
        g.AddComponent<CarComponents>().cameraViewSetting.distance = 7;
        if (kind == "Man") g.AddComponent<ArrowManager>().arrow = g;
        return Engine.Prefab(g);
    }).ToArray();

    // the game-play scene holding every mode's objects, all off, then loaded
    static GameController Scene(int mode)
    {
        // Level 1, ramp 1 and saved selections of 1 make every mode pick index 1 of its arrays, so
        // spawned objects get names such as Car1(Clone). isGameOver starts true so the test can
        // see start-up clear it.
        GlobalConstant.Mode = mode;
        GlobalConstant.currentLevel = 1;
        GlobalConstant.rampNum = 1;
        GlobalConstant.isGameOver = true;
        foreach (string k in new[] { "selectedVehicle", "selectedVehicleMonster", "selectedCharacter" }) PlayerPrefs.SetInt(k, 1);
        SoundManger s = Make<SoundManger>();
        // One AudioSource plays both music roles; the race and play clips are told apart by name.
        s.sourcePlaying = s.handsUpsoundSource = s.gameObject.AddComponent<AudioSource>();
        (s.RaceModeSoundBg, s.S_Gameplay) = (AudioClip.Create("race", 99, 1, 1, false), AudioClip.Create("play", 99, 1, 1, false));
        GameController g = Make<GameController>();
        g.camera = Off();
        AIContoller ai = Make<AIContoller>();
        ai.vehicleCamera = g.camera.AddComponent<VehicleCamera>();
        g.Canvas = Off();
        g.Canvas.AddComponent<BikeCamera>();
        (g.playerCar, g.player) = (Prefabs("Car"), Prefabs("Man"));
        g.shootingModeHandler = new GameController.ShootingModeHandler { Trucks = Offs(), levels = Offs(), totaltime = new[] { 60f, 90f } };
        g.chaseModeHandler = new GameController.ChaseModeHandler { enviornment = Off(), playerCarPos = new[] { At(0), At(10) }, player_y = new[] { 0f, 90f }, finisedPoint = Offs() };
        g.megaRampHandler = new GameController.MegaRampHandler { enviorment = Off(), Ramps = Prefabs("Ramp"), envPos = At(0), playerCarPos = At(20), monsterTruck = Prefabs("Truck") };
        g.racingModeHandler = new GameController.RacingModeHandler { enviornment = Off(), playerPos = At(30), gamePlayUI = Off(), firstCheckPoint = At(5), postionManager = Off() };
        g.openWorldHandler = new GameController.OpenWorldHandler { enviorment = Off(), playerPos = At(40), AIControl = Off(), firstPoint = Off(), vehicleFirst = Offs() };
        foreach (Component c in new Component[] { s, ai, g }) c.gameObject.SetActive(true);
        Engine.Step();
        return g;
    }

    [Theory, InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(6)]
    public void J28_EachModeSetsUpItsOwnPlayerCameraAndMusic(int mode)
    {
        GameController g = Scene(mode);
        Transform p = g.MainPlayer;
        // In every mode the shooting truck at index 1 is on, the game is no longer over, and the
        // frame rate is capped at 30.
        Assert.True(g.shootingModeHandler.Trucks[1].activeSelf && !GlobalConstant.isGameOver && Application.targetFrameRate == 30);
        GameObject[] own = { g.chaseModeHandler.enviornment, g.megaRampHandler.enviorment, g.shootingModeHandler.levels[1], g.racingModeHandler.enviornment, g.openWorldHandler.enviorment };
        // own lines up with modes 1, 2, 3, 4 and 6; only the entry for the current mode is active.
        Assert.Equal(new[] { 1, 2, 3, 4, 6 }.Select(m => m == mode), own.Select(o => o.activeSelf));
        Assert.Equal(mode != 3, g.camera.activeSelf);
        // Mode 3 runs without the vehicle camera. Modes 3 and 6 play the play clip, and the others
        // play the race clip.
        Assert.Equal(mode == 3 || mode == 6 ? "play" : "race", SoundManger.Instance.sourcePlaying.clip.name);
        Assert.True(SoundManger.Instance.sourcePlaying.isPlaying);
        VehicleCamera cam = AIContoller.manager.vehicleCamera;
        switch (mode)
        {
            case 1:
                // Chase: car 1 is at playerCarPos[1] (x = 10), the camera distance of 7 comes from
                // CarComponents, and only finish point 1 is shown.
                Assert.Equal(("Car1(Clone)", 10f, 7f), (p.name, p.position.x, cam.distance));
                Assert.True(cam.target == p && g.chaseModeHandler.finisedPoint[1].activeSelf && !g.chaseModeHandler.finisedPoint[0].activeSelf);
                break;
            case 2:
                // Mega ramp: truck 1 is at x = 20, ramp 1 is spawned as the complete scene, and
                // the environment is moved to a fixed spot.
                Assert.Equal(("Truck1(Clone)", 20f, "Ramp1(Clone)"), (p.name, p.position.x, g.CompleteScene.name));
                Assert.Equal(new Vector3(5376.4f, 1325, -106), g.megaRampHandler.enviorment.transform.localPosition);
                Assert.True(cam.target == p && g.Canvas.GetComponent<BikeCamera>().target == p && GlobalConstant.player == p);
                break;
            case 3:
                // Shooting: the total time comes from totaltime[1] (90), and no player is spawned.
                Assert.Equal(90f, GlobalConstant.totalTime);
                Assert.Null(p);
                break;
            case 4:
                Assert.Equal(("Car1(Clone)", 30f, 7f), (p.name, p.position.x, cam.distance));
                Assert.True(cam.target == p && g.racingModeHandler.infoItem == p.GetComponent<InfoItem>() && g.racingModeHandler.postionManager.activeSelf);
                Assert.Equal(g.racingModeHandler.firstCheckPoint, p.GetComponent<InfoItem>().target);
                Assert.False(g.racingModeHandler.gamePlayUI.activeSelf || p.GetComponent<Rigidbody>().isKinematic);
                // Racing: after 1 s the game-play UI appears and the car is frozen.
                Engine.Run(1f);
                Assert.True(g.racingModeHandler.gamePlayUI.activeSelf && p.GetComponent<Rigidbody>().isKinematic);
                break;
            case 6:
                // Open world: man 1 is at x = 40, 500 coins are added, and the arrow aims at the
                // first point.
                Assert.Equal(("Man1(Clone)", 40f, 500), (p.name, p.position.x, Data.Instance.GetCoins()));
                Assert.Equal(g.openWorldHandler.firstPoint.transform, g.arrowManager.target);
                Assert.Same(g.openWorldHandler.enviorment, g.CompleteScene);
                Assert.True(g.openWorldHandler.AIControl.activeSelf && g.openWorldHandler.firstPoint.activeSelf && g.openWorldHandler.vehicleFirst.All(v => v.activeSelf));
                break;
        }
    }

    [Fact]
    public void J28_OpenWorldStartingMoneyIsAddedOnlyOnce()
    {
        // 40 + 500 = 540 after start-up; sending Start a second time must not add the money again.
        Data.Instance.SetCoins(40);
        GameController g = Scene(6);
        Assert.Equal(540, Data.Instance.GetCoins());
        g.SendMessage("Start");
        Assert.Equal(540, Data.Instance.GetCoins());
    }
}
