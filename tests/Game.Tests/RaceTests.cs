/*
 * Tests the racing scene. Helpers build a straight line of checkpoints and cars that have already
 * triggered a given checkpoint. The tests cover the start countdown, ranking by checkpoints
 * crossed and then by distance to the next node, wrong-way and skipped-checkpoint detection,
 * finishing for the player and for AI cars, node hand-out with lane placement, and the level
 * timer. GameController.Instance is set by Game() because the ranking and countdown code look up
 * the player through it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : EngineTest
{
    /// <summary>
    /// Creates an empty object at (x, 0, z).
    /// </summary>
    static Transform At(float x, float z = 0)
    {
        Transform t = new GameObject().transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    // checkpoint i of a straight track along z, 10 m apart, each pointing to the next
    static Collider[] Track(int n)
    {
        // Node i sits at z = 10·i, for example at 0, 10, 20, 30 and 40 for five nodes.
        Node[] nodes = Enumerable.Range(0, n).Select(i => At(0, 10 * i).gameObject.AddComponent<Node>()).ToArray();
        return nodes.Select((nd, i) =>
        {
            // The last node has no next node.
            nd.nextNode = i + 1 < n ? nodes[i + 1].transform : null;
            NodeCounter c = nd.gameObject.AddComponent<NodeCounter>();
            (c.CheckPointNum, c.node, c.tag) = (i, nd, "Node");
            return nd.gameObject.AddComponent<Collider>();
        }).ToArray();
    }

    // a race car as the racing scene holds it, at (x, z), already past checkpoint `past`
    static InfoItem Car(Collider[] track, int past, float z, bool player = false)
    {
        InfoItem c = Make<InfoItem>();
        c.transform.position = new Vector3(0, 0, z);
        c.isPlayer = player;
        c.ShowInfoText = Add<Text>(c.gameObject);
        c.aIVehicle = c.gameObject.AddComponent<AIVehicle>();
        c.vehicleRigidbody = c.gameObject.AddComponent<Rigidbody>();
        c.gameObject.SetActive(true);
        // Feeding the car checkpoint `past` sets its crossed count. J30 then sees its target
        // become the following checkpoint, for example t[3] after t[2].
        c.SendMessage("OnTriggerEnter", track[past]);
        return c;
    }

    /// <summary>
    /// Registers the controller as the static instance and points it, and the racing handler, at
    /// the player.
    /// </summary>
    static GameController Game(GameObject player)
    {
        GameController g = Make<GameController>();
        GameController.Instance = g;
        g.MainPlayer = player.transform;
        g.racingModeHandler.infoItem = player.GetComponent<InfoItem>();
        return g;
    }

    [Fact]
    public void J29_CountdownThenAiCarsGoAndThePlayerIsFreed()
    {
        RaceStartCounter r = Make<RaceStartCounter>();
        r.CounterText = Add<Text>(r.gameObject);
        r.goSound = r.gameObject.AddComponent<AudioSource>();
        r.goSound.clip = AudioClip.Create("go", 9, 1, 1, false);
        r.aiCars = new[] { Add<AIVehicle>(r.gameObject), Add<AIVehicle>(r.gameObject) };
        foreach (AIVehicle a in r.aiCars) a.enabled = false;
        Rigidbody body = new GameObject().AddComponent<Rigidbody>();
        body.isKinematic = true;
        Game(body.gameObject);
        r.gameObject.SetActive(true);
        // On the first step the countdown starts, and each later second lowers the shown number.
        Engine.Step();
        Engine.Run(1f);
        Assert.Equal("2", r.CounterText.text);
        Engine.Run(1f);
        Assert.Equal("1", r.CounterText.text);
        Assert.DoesNotContain(r.aiCars, a => a.enabled);
        Engine.Run(1f);
        // At three seconds "GO" appears, the counter is reset to 0 and the AI cars are enabled.
        // The player's body is still kinematic and the text still visible.
        Assert.Equal(("GO", 0f), (r.CounterText.text, r.timeCounter));
        Assert.True(r.aiCars.All(a => a.enabled) && body.isKinematic && r.CounterText.enabled);
        // Half a second after GO, the sound is playing, the player body is released and the
        // counter text is hidden.
        Engine.Run(0.5f);
        Assert.True(r.goSound.isPlaying);
        Assert.False(body.isKinematic || r.CounterText.enabled);
    }

    [Fact]
    public void J30_RankByCheckpointsThenDistanceToTheNextNode()
    {
        GlobalConstant.Mode = 4;
        Collider[] t = Track(5);
        // Checkpoints crossed: a and b have 2, c has 3, and d and me have 1.
        InfoItem a = Car(t, 2, 5), b = Car(t, 2, 25), c = Car(t, 3, 0), d = Car(t, 1, 15), me = Car(t, 1, 0, true);
        Assert.Equal(t[3].transform, a.target);
        PositionManager pm = Make<PositionManager>();
        pm.allBalls.AddRange(new[] { a, b, c, d });
        Game(me.gameObject);
        pm.gameObject.SetActive(true);
        Engine.Step();
        Engine.Step();
        // c leads with 3 checkpoints. b (z 25) beats a (z 5) because it is 5 m from t[3] at z 30
        // against 25 m. d (z 15) beats me (z 0), being 5 m from t[2] at z 20 against 20 m.
        Assert.Equal(new[] { c, b, a, d, me }, pm.allBalls);
        Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, new[] { c, b, a, d }.Select(x => x.ShowInfoText.text));
        // The player ranks 5th, after the four cars in allBalls.
        Assert.Equal(5, GlobalConstant.playerRank);
        // After a car is destroyed, two steps later the ranking closes the gap: the labels move up
        // and the player becomes 4th.
        Object.DestroyImmediate(c.gameObject);
        Engine.Step();
        Engine.Step();
        Assert.Equal(new[] { "1st", "2nd", "3rd" }, new[] { b, a, d }.Select(x => x.ShowInfoText.text));
        Assert.Equal(4, GlobalConstant.playerRank);
    }

    [Fact]
    public void J30_WrongWayBackOrSkippedCheckpointsAndTheFinish()
    {
        GlobalConstant.Mode = 4;
        Collider[] t = Track(15);
        InfoItem me = Car(t, 2, 0, true), ai = Car(t, 2, 0);
        // Going back to t[1] after t[2] raises the wrong-way flag and keeps the count at 2.
        me.SendMessage("OnTriggerEnter", t[1]);
        Assert.True(GlobalConstant.isWorngWay);
        Assert.Equal(2, me.crossCheckPointCounter);
        // The next checkpoint clears the flag and the count goes up to 3.
        me.SendMessage("OnTriggerEnter", t[3]);
        Assert.Equal((false, 3), (GlobalConstant.isWorngWay, me.crossCheckPointCounter));
        // Jumping ahead to t[14] counts as wrong way too, and the count stays at 3.
        me.SendMessage("OnTriggerEnter", t[14]);
        Assert.Equal((true, 3), (GlobalConstant.isWorngWay, me.crossCheckPointCounter));

        AIContoller cam = Make<AIContoller>();
        cam.vehicleCamera = cam.gameObject.AddComponent<VehicleCamera>();
        cam.gameObject.SetActive(true);
        me.aIVehicle.LastCamera = new GameObject();
        me.aIVehicle.LastCamera.SetActive(false);
        // A trigger tagged "finishPoint" is treated as the finish line.
        Collider finish = new GameObject { tag = "finishPoint" }.AddComponent<Collider>();
        GlobalConstant.isWorngWay = false;
        me.SendMessage("OnTriggerEnter", finish);
        // With only 3 checkpoints crossed, the finish does not give success. With the count set to
        // 101 it does.
        Assert.False(GlobalConstant.isGameSuccess);
        me.crossCheckPointCounter = 101;
        me.SendMessage("OnTriggerEnter", finish);
        Assert.True(GlobalConstant.isGameSuccess && me.aIVehicle.LastCamera.activeSelf);
        // The player's finish turns on the last camera, hides the AI camera controller, disables
        // the car's AI and sets the drag to 1.
        Assert.Equal((false, false, 1f), (cam.gameObject.activeSelf, me.aIVehicle.enabled, me.vehicleRigidbody.drag));

        // An AI car at the finish hides its label, stops its AI and gets drag 3. A later
        // checkpoint no longer raises its count, which stays at 2.
        ai.SendMessage("OnTriggerEnter", finish);
        ai.SendMessage("OnTriggerEnter", t[5]);
        Assert.Equal((false, false, 3f, 2), (ai.ShowInfoText.enabled, ai.aIVehicle.enabled, ai.vehicleRigidbody.drag, ai.crossCheckPointCounter));
    }

    [Fact]
    public void J31_NodesAreHandedToTheirCountersAndAutoCarsJoinTheLeftLane()
    {
        NodeAssigneHandler h = Make<NodeAssigneHandler>();
        h.nodes = new[] { Add<Node>(h.gameObject), Add<Node>(h.gameObject) };
        h.nodeCounters = new[] { Add<NodeCounter>(h.gameObject), Add<NodeCounter>(h.gameObject) };
        AutoRunCar car = Make<AutoRunCar>();
        car.AIVehicleScript = car.gameObject.AddComponent<AIVehicle>();
        // Starts on the right lane so that the test shows enabling switches it to the left.
        car.AIVehicleScript.wayMove = WayMove.Right;
        car.CurrentNode = At(0, 10).gameObject.AddComponent<Node>();
        (car.CurrentNode.previousNode, car.CurrentNode.nextNode, car.CurrentNode.widthDistance) = (At(0, -10), At(0, 20), 3);
        h.gameObject.SetActive(true);
        car.gameObject.SetActive(true);
        Engine.Step();
        // Each counter receives the node at the same index.
        Assert.Equal(h.nodes, h.nodeCounters.Select(c => c.node));
        AIVehicle v = car.AIVehicleScript;
        Assert.Equal((WayMove.Left, "NextPoint"), (v.wayMove, v.myStatue));
        Assert.Equal((car.CurrentNode.transform, car.CurrentNode.nextNode), (v.currentNode, v.nextNode));
        // The car is placed at x = -3, which is the node's widthDistance of 3 to the left.
        Assert.True(car.transform.position == new Vector3(-3, 0, 0), car.transform.position.ToString());
    }

    [Fact]
    public void J32_TimerCountsDownAsMinutesAndSecondsAndEndsTheGameOnce()
    {
        GlobalConstant.totalTime = 2.5f;
        TimerCountDown t = Make<TimerCountDown>();
        t.timerText = Add<Text>(t.gameObject);
        t.gameObject.SetActive(true);
        Engine.Step();
        // 2.5 s of level time reads "00:02" on the first frame.
        Assert.Equal("00:02", t.timerText.text);
        Engine.Run(2f);
        Assert.Equal("00:00", t.timerText.text);
        // The display reaches "00:00" before the game ends. The game-over flag is set only after
        // the time has actually run out.
        Assert.False(GlobalConstant.isGameOver);
        Engine.Run(1f);
        Assert.True(GlobalConstant.isGameOver);
        Assert.Equal("00:00", t.timerText.text);
        // After the flag is cleared, another second does not set it again, so the timer ends the
        // game only once.
        GlobalConstant.isGameOver = false;
        Engine.Run(1f);
        Assert.False(GlobalConstant.isGameOver);
        t.UpdateLevelTimer(125f);
        Assert.Equal("02:05", t.timerText.text);
        // 59.6 s displays as "01:00": the seconds round up to a full minute and are not shown as
        // "00:60".
        t.UpdateLevelTimer(59.6f);
        Assert.Equal("01:00", t.timerText.text);
    }
}
