/*
 * Tests for people, police and enemy health in the city. Person builds an AICharacterControl with
 * an agent, a ragdoll bone, a gun, a death sound and a money bag prefab. Car builds a moving
 * collider tagged Vehicle that has a status. Puncher delivers a collision during the physics step.
 * Many checks rest on GlobalConstant flags: isAttack, isEnemyFight, runOnFire and policeManActive.
 * The code under test reads these flags, and the tests expect it to clear them after use.
 */
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using Xunit;
using static AICharacterControl.CharacterAction;

// sends a collision in the physics step, after FixedUpdate and before Update, as the engine does
class Puncher : MonoBehaviour
{
    /// <summary>
    /// target receives the collision. hit is one-shot and is cleared after sending, so each
    /// assignment delivers one hit.
    /// </summary>
    internal Component target;
    internal Collision hit;

    void FixedUpdate()
    {
        if (hit != null) target.SendMessage("OnCollisionEnter", hit);
        hit = null;
    }
}

public class EnemyTests : CityTest
{
    // a person as placed in the city: agent, ragdoll bone (first child), gun, death sound, money bag prefab
    static AICharacterControl Person(AICharacterControl.CharacterAction kind, float x = 0, float stop = 0)
    {
        // The object is named after the kind so that each person can be told apart in the scene.
        AICharacterControl ai = Make<AICharacterControl>(kind.ToString());
        GameObject g = ai.gameObject;
        g.transform.position = new Vector3(x, 0, 0);
        ai.charaterAction = kind;
        // stoppingDistance sets how far from the target the agent halts. J36 uses 10 and expects
        // the cop to stop 10 units from the player.
        g.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = stop;
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<CapsuleCollider>();
        ai.audioSource = g.AddComponent<AudioSource>();
        ai.deathSoundClips = new[] { AudioClip.Create("die", 10, 1, 10, false) };
        // forcePoint and playerRoot are the same child body. It stays kinematic, with its collider
        // disabled, until the ragdoll death turns both on.
        Rigidbody bone = ai.forcePoint = Add<Rigidbody>(g, "bone");
        bone.isKinematic = true;
        bone.gameObject.AddComponent<SphereCollider>().enabled = false;
        ai.playerRoot = bone.transform;
        ai.WeaponObj = Objs(1, false)[0];
        ai.weapon = g.AddComponent<WeaponController>();
        // The bag is a prefab, so a death must leave one object named Bag(Clone).
        ai.moneyBag = Engine.Prefab(new GameObject("Bag"));
        return On(ai);
    }

    static Collision Car(VehicleStatus who, float speed)
    {
        Collider c = Tagged("Vehicle");
        c.gameObject.AddComponent<AIVehicle>().vehicleStatus = who;
        // Speed runs along x. The tests use 3 for a harmless bump and 10 for a fatal hit.
        c.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
        return new Collision(c);
    }

    static Animator Anim(Component c)
    {
        return c.GetComponent<Animator>();
    }

    [Fact]
    public void J34_StatusSetsEnemyHealthAndRiderDeathZeroesIt()
    {
        StatusInGame st = Make<StatusInGame>();
        st.hp = 70;
        BikeRiderDeathController r = st.gameObject.AddComponent<BikeRiderDeathController>();
        r.status = st;
        On(st);
        // One step copies hp into GlobalConstant.enemyHealth. Setting isDead then zeroes hp and
        // resets isDead within a step.
        Engine.Step();
        Assert.Equal(70, GlobalConstant.enemyHealth);
        r.isDead = true;
        Engine.Step();
        Assert.Equal(0, st.hp);
        Assert.False(r.isDead);
    }

    [Fact]
    public void J35_WandersThenDiesToHitsAsRagdollWithMoneyAndIsRemoved()
    {
        AICharacterControl ai = Person(Runner);
        StatusInGame st = ai.GetComponent<StatusInGame>();
        st.hp = 10;
        Engine.Step();
        // The destination is chosen on the first step. Starting at the origin, the person must get
        // more than 3 units closer within a second.
        Vector3 goal = ai.agent.destination;
        Engine.Run(1);
        Assert.True(Vector3.Distance(ai.transform.position, goal) < goal.magnitude - 3);
        Collider fist = Tagged("fightingOrgan");
        ai.SendMessage("OnTriggerEnter", fist);
        // A hit from a fightingOrgan does nothing until both isAttack and isEnemyFight are set.
        // After that it deals 5, taking hp from 10 to 5.
        Assert.Equal(10, st.hp);
        GlobalConstant.isAttack = GlobalConstant.isEnemyFight = true;
        ai.SendMessage("OnTriggerEnter", fist);
        Assert.Equal(5, st.hp);
        // The second hit comes as a collision in the physics step and kills the person. It must
        // leave one bag and destroy the controller, and it must clear both fight flags.
        Puncher p = new GameObject().AddComponent<Puncher>();
        (p.target, p.hit) = (ai, new Collision(fist));
        Engine.Step();
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Bag(Clone)");
        Assert.False(ai || GlobalConstant.isAttack || GlobalConstant.isEnemyFight);
        GameObject g = st.gameObject;
        // Ragdoll state: the body is kinematic with a trigger collider, and the animator and
        // ThirdPersonCharacter are off. The bone is dynamic with its collider on, and the death
        // sound plays. The whole object is gone within 10 s.
        Assert.True(g.GetComponent<Rigidbody>().isKinematic && g.GetComponent<Collider>().isTrigger);
        Assert.False(g.GetComponent<Animator>().enabled || g.GetComponent<ThirdPersonCharacter>().enabled);
        Assert.False(ai.forcePoint.isKinematic || !ai.forcePoint.GetComponent<Collider>().enabled);
        Assert.True(g.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(g.transform.position, GameObject.Find("Bag(Clone)").transform.position);
        Engine.Run(10);
        Assert.False(g);
    }

    [Fact]
    public void J35_HitReactionsFollowTheKind()
    {
        Player();
        AICharacterControl[] all = new[] { Fighter, Runner, Shooter, PoliceMan }.Select(k => Person(k)).ToArray();
        Engine.Step();
        GlobalConstant.isAttack = true;
        // Only isAttack is set here, so the reaction to a hit depends on each kind alone.
        foreach (AICharacterControl ai in all) ai.SendMessage("OnTriggerEnter", Tagged("fightingOrgan"));
        // The fighter strikes back: it sets isEnemyFight, shows its weapon, attacks, and drops
        // from 100 to 95 hp. The runner flees at speed 7, and the shooter and the policeman switch
        // to shooting.
        Assert.True(GlobalConstant.isEnemyFight && all[0].WeaponObj.activeSelf && Anim(all[0]).GetBool("isAttack"));
        Assert.True(Anim(all[1]).GetBool("isRun") && Anim(all[1]).GetBool("isAttack"));
        Assert.Equal(7, all[1].agent.speed);
        Assert.True(Anim(all[2]).GetBool("isShooter") && Anim(all[3]).GetBool("isShooter"));
        Assert.Equal(95, all[0].GetComponent<StatusInGame>().hp);
        Engine.Run(8);
        // After 8 s the fighter puts its weapon away and stops attacking, while its agent speed
        // stays at 7.
        Assert.False(all[0].WeaponObj.activeSelf || Anim(all[0]).GetBool("isAttack"));
        Assert.Equal(7, all[0].agent.speed);
    }

    [Fact]
    public void J35_RunOverAtSpeedKillsAndOnlyThePlayersCarAlertsPolice()
    {
        AICharacterControl a = Person(Runner), b = Person(Runner);
        Engine.Step();
        // The player's car at speed 3 leaves hp at 100. An AI car at speed 10 kills without
        // alerting police, and the player's car at speed 10 does alert them. Both victims are
        // removed on the next step.
        a.SendMessage("OnCollisionEnter", Car(VehicleStatus.Player, 3));
        Assert.Equal(100, a.GetComponent<StatusInGame>().hp);
        a.SendMessage("OnCollisionEnter", Car(VehicleStatus.AI, 10));
        Assert.Equal(0, a.GetComponent<StatusInGame>().hp);
        Assert.False(GlobalConstant.policeManActive);
        b.SendMessage("OnCollisionEnter", Car(VehicleStatus.Player, 10));
        Assert.True(GlobalConstant.policeManActive);
        Engine.Step();
        Assert.False(a || b);
    }

    [Fact]
    public void J36_ActivaterSendsStaticPoliceToShootThePlayer()
    {
        GameObject p = Player();
        p.transform.position = new Vector3(0, 0, 20);
        AICharacterControl cop = Person(PoliceManStatic, 0, 10);
        EnemyActivater act = On(Make<EnemyActivater>());
        act.nearObjController.Add(cop);
        Engine.Step();
        // An AI car entering does not activate the static cop. The player's car, or the player's
        // own collider, does.
        act.SendMessage("OnTriggerEnter", Car(VehicleStatus.AI, 0).collider);
        Assert.False(cop.activeEnemy);
        act.SendMessage("OnTriggerEnter", Car(VehicleStatus.Player, 0).collider);
        Assert.True(cop.activeEnemy);
        cop.activeEnemy = false;
        act.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
        Assert.True(cop.activeEnemy);
        Engine.Run(2.5f);
        // After 2.5 s the cop has stopped at z between 10 and 10.1, that is 10 units short of the
        // player at z 20. It is shooting with its weapon out and has fired more than 3 times.
        Assert.InRange(cop.transform.position.z, 10f, 10.1f);
        Assert.True(Anim(cop).GetBool("isShooter") && Anim(cop).GetBool("weaponOn") && cop.WeaponObj.activeSelf);
        Assert.True(cop.weapon.launched > 3);
    }

    [Fact]
    public void J36_NearPeopleAnswerGunfireAndPoliceAlert()
    {
        Player();
        AICharacterControl near = Person(Runner), cop = Person(PoliceMan), far = Person(Runner, 100);
        NearObjectController n = Make<NearObjectController>();
        // The area centre is the controller's own transform at the origin, so the person at x 100
        // is out of range.
        n.areaCenterPoint = n.transform;
        On(n);
        Engine.Step();
        GlobalConstant.runOnFire = true;
        Engine.Run(0.2f);
        // runOnFire is consumed within 0.2 s. The near runner flees at speed 6, the far one is
        // untouched, and the policeman starts shooting.
        Assert.False(GlobalConstant.runOnFire || Anim(far).GetBool("RunOnfire"));
        Assert.True(Anim(near).GetBool("RunOnfire"));
        Assert.Equal(6, near.agent.speed);
        Assert.True(Anim(cop).GetBool("isShooter"));
        Anim(cop).SetBool("isShooter", false);
        GlobalConstant.policeManActive = true;
        Engine.Run(0.2f);
        // policeManActive is consumed in the same way, and it makes the policeman shoot again.
        Assert.False(GlobalConstant.policeManActive);
        Assert.True(Anim(cop).GetBool("isShooter"));
    }

    [Fact]
    public void J36_PoliceInCarShootsAndFacesThePlayerInRange()
    {
        Player();
        PoliceManHandlerInCar h = Make<PoliceManHandlerInCar>();
        WeaponController w = h.weaponController = h.gameObject.AddComponent<WeaponController>();
        h.transform.position = new Vector3(20, 0, 0);
        On(h);
        // At 20 units the police in the car hold fire. At 5 units they fire at least three times
        // in 0.2 s and turn to yaw 270, facing along -x.
        Engine.Run(0.2f);
        Assert.Equal(0, w.launched);
        h.transform.position = new Vector3(5, 0, 0);
        Engine.Run(0.2f);
        Assert.True(w.launched >= 3);
        Assert.Equal(270, h.transform.eulerAngles.y, 1);
        // Game over must stop all further shots.
        GlobalConstant.isGameOver = true;
        int shots = w.launched;
        Engine.Run(0.2f);
        Assert.Equal(shots, w.launched);
    }
}
