/*
 * Exercises open-world helpers: mesh culling, nearby-object scanning, a guide arrow, memory-based
 * quality, control toggling, clothing selection, end-of-ramp cameras, traffic respawn, scene gates
 * and AI passengers. Objects are placed at chosen coordinates so distance thresholds can be
 * bracketed. Timings are bracketed by pairs of Engine.Run calls just before and after each
 * expected moment. Several tests loop over cases and rebuild the scene for each, so one method
 * checks every branch of a rule. Passenger tests share builders for a car with door, handle and
 * seat children and for the seat trigger that starts the ride.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : EngineTest
{
    /// <summary>
    /// Places an object with At and parents it; SetParent keeps the world position, so distances
    /// are still measured from the given point.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 p, params System.Type[] parts)
    {
        GameObject go = At(name, p, parts);
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void J59_SceneMeshesHiddenAfter3sAndThoseNearTheCullerShown()
    {
        // Trucks and enviorment are assigned because SceneActive reads them.
        GameController gc = Make<GameController>();
        gc.shootingModeHandler.Trucks = new[] { new GameObject("truck") };
        GameObject env = new GameObject("env");
        gc.openWorldHandler.enviorment = env;
        // near and bare share position 50 and only near has a collider, so the test separates
        // distance from the collider requirement.
        MeshRenderer near = Child(env, "near", new Vector3(50, 0, 0), typeof(MeshRenderer), typeof(Collider)).GetComponent<MeshRenderer>();
        MeshRenderer bare = Child(env, "bare", new Vector3(50, 0, 0), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        MeshRenderer far = Child(env, "far", new Vector3(500, 0, 0), typeof(MeshRenderer), typeof(Collider)).GetComponent<MeshRenderer>();
        CullingObject c = Make<CullingObject>();
        c.gameObject.SetActive(true);
        gc.gameObject.SetActive(true);
        gc.SceneActive();
        // All meshes stay on until about 3 s, checked at 2.98 s and 3.04 s.
        Engine.Run(2.98f);
        Assert.True(far.enabled && bare.enabled && near.enabled);
        Engine.Run(0.06f);
        // After the pass, only renderers that are both close to the culler and carry a collider
        // stay on.
        Assert.False(far.enabled || bare.enabled);
        Assert.True(near.enabled);
        // Moving the culler to 450 brings far at 500 back within range on the next step, while
        // bare, now 400 away, stays off.
        c.transform.position = new Vector3(450, 0, 0);
        Engine.Step();
        Assert.True(far.enabled);
        Assert.False(bare.enabled);
    }

    [Fact]
    public void J59_SceneObjectsNearTheAreaCenterListedEvery02s()
    {
        SceneObjectController s = Make<SceneObjectController>();
        s.areaCenterPoint = new GameObject("center").transform;
        GameObject a = At("a", new Vector3(20, 0, 0), typeof(Collider));
        GameObject b = At("b", new Vector3(40, 0, 0), typeof(Collider));
        // c at 10 is closest but untagged, so only "scene"-tagged objects count, and b at 40 is
        // out of range.
        At("c", new Vector3(10, 0, 0), typeof(Collider));
        a.tag = b.tag = "scene";
        s.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(new[] { a }, s.AllOnObject);
        // b moves to distance 30 and a to 31, putting the cut-off between 30 and 31. The list only
        // changes on the next scan, due 0.2 s after the last.
        b.transform.position = new Vector3(0, 0, 30);
        a.transform.position = new Vector3(31, 0, 0);
        Engine.Run(0.18f);
        Assert.Equal(new[] { a }, s.AllOnObject);
        Engine.Run(0.04f);
        Assert.Equal(new[] { b }, s.AllOnObject);
    }

    [Fact]
    public void J61_ArrowFacesTheTargetUntilMode3()
    {
        ArrowManager m = Make<ArrowManager>();
        m.target = At("target", new Vector3(10, 0, 0)).transform;
        m.arrow = new GameObject("arrow");
        m.bag = new GameObject("bag");
        m.gameObject.SetActive(true);
        Engine.Step();
        // The target is +10 on x, so the arrow faces Vector3.right.
        Assert.True(m.arrow.transform.forward == Vector3.right);
        m.BagOf();
        Assert.False(m.bag.activeSelf);
        m.BagOn();
        Assert.True(m.bag.activeSelf);
        // In mode 3 the manager disables itself and stops turning, so moving the target behind
        // leaves the arrow unchanged.
        GlobalConstant.Mode = 3;
        m.target.position = new Vector3(0, 0, -10);
        Engine.Step();
        Assert.False(m.enabled);
        Assert.True(m.arrow.transform.forward == Vector3.right);
    }

    [Fact]
    public void J63_QualityLevelByMemorySize()
    {
        // Pairs of memory size and expected quality level: 1500 gives 0, 1501 and 2048 give 1, and
        // 4096 and 8192 give 2.
        foreach (int[] c in new[] { new[] { 8192, 2 }, new[] { 1500, 0 }, new[] { 2048, 1 }, new[] { 4096, 2 }, new[] { 1501, 1 } })
        {
            Engine.systemMemorySize = c[0];
            Make<SystemMemoryManager>().gameObject.SetActive(true);
            Engine.Step();
            Assert.Equal(c[1], QualitySettings.GetQualityLevel());
        }
    }

    [Fact]
    public void J64_ControlSwitchTogglesWheelAndTouch()
    {
        controlswitch s = Make<controlswitch>();
        s.controls = new GameObject("controls", typeof(Image));
        s.changeimage = new[] { new Sprite(), new Sprite() };
        s.gameObject.SetActive(true);
        Engine.Step();
        // Three switches alternate: steering wheel with sprite 0, then touch screen with sprite 1,
        // then the wheel again.
        foreach (int i in new[] { 0, 1, 0 })
        {
            s.Switch();
            Assert.Equal(i == 0 ? RCC_Settings.MobileController.SteeringWheel : RCC_Settings.MobileController.TouchScreen, RCC_Settings.Instance.mobileController);
            Assert.Same(s.changeimage[i], s.controls.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void J65_OnlyTheSelectedSkinShirtAndPantsShown()
    {
        CharaterUpgradeController c = new GameObject("c").AddComponent<CharaterUpgradeController>();
        GameObject[] Three() => new[] { new GameObject(), new GameObject(), new GameObject() };
        c.skins = Three();
        c.shirts = Three();
        c.pents = Three();
        // Skin 2 and shirt 1 are selected; no pants selection is set here, and index 0 is the one
        // expected shown.
        Data.Instance.SetSelectedSkin(2);
        Data.Instance.SetSelectedShirts(1);
        c.UpdateCloth();
        Assert.Equal(new[] { false, false, true }, c.skins.Select(g => g.activeSelf));
        Assert.Equal(new[] { false, true, false }, c.shirts.Select(g => g.activeSelf));
        Assert.Equal(new[] { true, false, false }, c.pents.Select(g => g.activeSelf));
    }

    [Fact]
    public void J66_EndCameraHandsBackToTheMainCamera()
    {
        // Ramps 2 and 1 hand back after 1.5 s and ramp 0 after 3 s.
        foreach ((int ramp, float delay) in new[] { (2, 1.5f), (1, 1.5f), (0, 3f) })
        {
            GlobalConstant.rampNum = ramp;
            EndCamera e = Make<EndCamera>();
            e.camera1 = new GameObject("c1");
            e.camera1.SetActive(false);
            e.camera2 = new GameObject("c2");
            e.megaRampFinished = new GameObject("end").AddComponent<MegaRampFinishedPoint>();
            Camera main = new GameObject("main", typeof(Camera), typeof(VehicleCamera)).GetComponent<Camera>();
            main.enabled = false;
            e.megaRampFinished.mainCamera = main;
            e.gameObject.SetActive(true);
            Engine.Step();
            // camera1 is switched on at once.
            Assert.True(e.camera1.activeSelf);
            Engine.Run(delay - 0.02f);
            Assert.False(main.enabled);
            Engine.Run(0.04f);
            Assert.True(main.enabled);
            // On hand-back the main camera gets distance 4.75 and height 2.75, and both end
            // cameras go off.
            Assert.Equal(4.75f, main.GetComponent<VehicleCamera>().distance);
            Assert.Equal(2.75f, main.GetComponent<VehicleCamera>().height);
            Assert.False(e.camera1.activeSelf || e.camera2.activeSelf);
        }
    }

    [Fact]
    public void J67_TrafficCarHitRespawnsSignAndSceneSwitchFollowThePlayer()
    {
        trafficcars t = new GameObject("truck").AddComponent<trafficcars>();
        SWS.splineMove car = new GameObject("car").AddComponent<SWS.splineMove>();
        Collider body = Child(car.gameObject, "body", Vector3.zero, typeof(Collider)).GetComponent<Collider>();
        Collider other = At("other", Vector3.zero, typeof(Collider)).GetComponent<Collider>();
        // A collider without the "Cars" tag leaves the car running.
        t.SendMessage("OnCollisionEnter", new Collision(other));
        Assert.True(car.gameObject.activeSelf);
        body.tag = "Cars";
        // The tagged body is a child of the car, and the hit disables the splineMove and its whole
        // object.
        t.SendMessage("OnCollisionEnter", new Collision(body));
        Assert.False(car.gameObject.activeSelf || car.enabled);
        // A second car is hit at 0.5 s so that each respawn is timed from its own hit.
        Engine.Run(0.5f);
        SWS.splineMove car2 = new GameObject("car2").AddComponent<SWS.splineMove>();
        GameObject body2 = Child(car2.gameObject, "body", Vector3.zero, typeof(Collider));
        body2.tag = "Cars";
        t.SendMessage("OnCollisionEnter", new Collision(body2.GetComponent<Collider>()));
        // The first car returns, moving again, 1 s after its hit (checked at 0.98 s and 1.02 s);
        // car2 returns at 1.5 s.
        Engine.Run(0.48f);
        Assert.False(car.gameObject.activeSelf);
        Engine.Run(0.04f);
        Assert.True(car.gameObject.activeSelf && car.enabled && car.moving);
        Assert.False(car2.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.True(car2.gameObject.activeSelf && car2.enabled && car2.moving);

        AIVehicle ai = new GameObject("ai", typeof(Collider)).AddComponent<AIVehicle>();
        SignIndication sign = new GameObject("sign").AddComponent<SignIndication>();
        sign.aiVehicel = ai;
        SceneHandler h = new GameObject("gate").AddComponent<SceneHandler>();
        h.activePart = new GameObject("on");
        h.activePart.SetActive(false);
        h.deactivePart = new GameObject("off");
        h.nextPoint = new GameObject("next");
        h.nextPoint.SetActive(false);
        Engine.Run(0.1f);
        // An AI vehicle that is not yet the player leaves the gate untouched and the sign in
        // place.
        h.SendMessage("OnTriggerEnter", ai.GetComponent<Collider>());
        Assert.True(sign && h.gameObject.activeSelf && h.deactivePart.activeSelf);
        ai.vehicleStatus = VehicleStatus.Player;
        Engine.Step();
        // Once the AI becomes the player, the sign is destroyed.
        Assert.False(sign);
        // Both a player-status vehicle collider and a plain "Player" collider must fire the gate,
        // which is reset before each case.
        foreach (Collider c in new[] { ai.GetComponent<Collider>(), At("man", Vector3.zero, typeof(Collider)).GetComponent<Collider>() })
        {
            h.gameObject.SetActive(true);
            h.deactivePart.SetActive(true);
            h.activePart.SetActive(false);
            h.nextPoint.SetActive(false);
            c.tag = "Player";
            ai.vehicleStatus = VehicleStatus.Player;
            h.SendMessage("OnTriggerEnter", c);
            // The gate activates its next part and point and deactivates itself.
            Assert.True(h.activePart.activeSelf && h.nextPoint.activeSelf);
            Assert.False(h.deactivePart.activeSelf || h.gameObject.activeSelf);
        }
    }

    // a car with a door, a seat and a handle, and a passenger beside it
    static AIPassenger Passenger(Vector3 at, out GameObject car)
    {
        // The car starts kinematic and carries a DestroyGameObject, so the tests can see boarding
        // change both.
        car = new GameObject("car", typeof(Rigidbody), typeof(DestroyGameObject));
        car.GetComponent<Rigidbody>().isKinematic = true;
        AIPassenger p = Make<AIPassenger>();
        p.transform.position = at;
        p.gameObject.AddComponent<CapsuleCollider>();
        p.animator = p.gameObject.AddComponent<Animator>();
        p.rigidBody = p.gameObject.AddComponent<Rigidbody>();
        p.navMeshAgent = p.gameObject.AddComponent<NavMeshAgent>();
        // The agent starts disabled; the assertions show it enabled once the passenger starts
        // walking.
        p.navMeshAgent.enabled = false;
        // Door at x 1, handle at 1.5 and seat at 0.5, relative to the car at the origin.
        p.doorPoint = Child(car, "door", new Vector3(1, 0, 0)).transform;
        p.triggerHandle = Child(car, "handle", new Vector3(1.5f, 0, 0)).transform;
        p.sitPoint = Child(car, "seat", new Vector3(0.5f, 0, 0)).transform;
        p.gameObject.SetActive(true);
        return p;
    }

    static Collider SeatTrigger()
    {
        Collider c = new GameObject("seatTrigger", typeof(Collider)).GetComponent<Collider>();
        c.tag = "passengerSitPoint";
        return c;
    }

    [Fact]
    public void J68_PassengerWalksToTheDoorAndTakesASeat()
    {
        // With passengerInCar true, the passenger walks from x 6 to the door at x 1 within 1.6 s.
        GlobalConstant.passengerInCar = true;
        AIPassenger p = Passenger(new Vector3(6, 0, 0), out GameObject car);
        Assert.True(p.navMeshAgent.enabled && p.animator.GetBool("walk"));
        Engine.Run(1.6f);
        Assert.True(p.transform.position == p.doorPoint.position);
        // The seat trigger stops walking; the next step disables the agent and collider and
        // parents the passenger to the seat.
        p.SendMessage("OnTriggerEnter", SeatTrigger());
        Assert.False(p.animator.GetBool("walk"));
        Engine.Step();
        Assert.False(p.navMeshAgent.enabled || p.GetComponent<CapsuleCollider>().enabled);
        Assert.Same(p.sitPoint, p.transform.parent);
        Engine.Run(2.5f);
        // The door opens to -45 degrees by 2.5 s and is closed again later.
        Assert.True(p.doorPoint.localRotation == Quaternion.Euler(0, -45, 0));
        Engine.Run(3f);
        // After 5.5 s seated, the script is disabled and CarStatus is 4. The car is no longer
        // kinematic and its clear distance is raised to 50000.
        Assert.False(p.enabled);
        Assert.Equal(4, p.animator.GetFloat("CarStatus"));
        Assert.True(p.transform.position == p.sitPoint.position);
        Assert.True(p.doorPoint.localRotation == Quaternion.identity);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(50000, car.GetComponent<DestroyGameObject>().clearDistance);
    }

    [Fact]
    public void J68_PassengerGetsOutAndIsRemovedAfter10s()
    {
        // passengerInCar is not set in this test, and the same seat trigger leads to getting out
        // instead.
        AIPassenger p = Passenger(new Vector3(1, 0, 0), out GameObject car);
        Assert.True(p.animator.applyRootMotion);
        p.SendMessage("OnTriggerEnter", SeatTrigger());
        Engine.Run(4.4f);
        // At 4.4 s CarStatus is 5, the car is kinematic and the clear distance is 150.
        Assert.Equal(5, p.animator.GetFloat("CarStatus"));
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(150, car.GetComponent<DestroyGameObject>().clearDistance);
        // Steps until the passenger is unparented, capped at 200 steps.
        for (int i = 0; i < 200 && p.transform.parent != null; i++) Engine.Step();
        // Out: CarStatus 6 at the handle, the car physical again, the collider back on and the
        // passenger's body kinematic.
        Assert.Equal(6, p.animator.GetFloat("CarStatus"));
        Assert.True(p.transform.position == p.triggerHandle.position);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(p.GetComponent<CapsuleCollider>().enabled && p.rigidBody.isKinematic);
        // The passenger is removed 10 s after stepping out: present at 9.9 s and destroyed by 10.1
        // s.
        Engine.Run(9.9f);
        Assert.True(p);
        Engine.Run(0.2f);
        Assert.False(p);
    }
}
