/*
 * Drives a non-player character on a NavMesh: it wanders to random reachable points, turns to
 * chasing, shooting or melee when hit or provoked, and becomes a ragdoll when its health runs out.
 * Start caches the required components and starts the ChangePosition coroutine, which every 0.1
 * seconds runs the branch for the character's CharacterAction value. Collisions, triggers and the
 * public RunOnFire lower StatusInGame.hp or set isAttack, and Update and the coroutine call Dead
 * once hp reaches zero. Several GlobalConstant flags (isAttack, isEnemyFight, policeManActive,
 * isGameOver) are read and written here and are shared with other code.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using HWRWeaponSystem;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(StatusInGame))]
[RequireComponent(typeof(ThirdPersonCharacter))]
public partial class AICharacterControl : MonoBehaviour
{
    /// <summary>
    /// Selects which branch of ChangePosition, OnTriggerEnter and RunOnFire applies. Other matches
    /// no case in any of these switches, so only the initial random destination and the death
    /// handling apply to it.
    /// </summary>
    public CharacterAction charaterAction;

    public enum CharacterAction
    {
        Fighter,
        Runner,
        Shooter,
        /// <summary>
        /// PoliceManStatic gets the player reference in Start and no random destination; it stays
        /// put until activeEnemy is set.
        /// </summary>
        PoliceManStatic,
        PoliceMan,
        Other
    }

    /// <summary>
    /// Root whose child Rigidbodies and Colliders, plus its own, are switched by DisableRagdoll.
    /// </summary>
    public Transform playerRoot;

    /// <summary>
    /// Dead picks one clip at random. With an empty array, Random.Range(0, 0) returns 0 and the
    /// index throws, so Dead's catch logs the error and the later steps (the delayed destroy and
    /// the money bag) are skipped.
    /// </summary>
    public AudioClip [] deathSoundClips;

    public NavMeshAgent agent { get; private set; }            // the navmesh agent required for the path finding
    public ThirdPersonCharacter character { get; private set; }// the character we are controlling
    /// <summary>
    /// Animator on this object; every animation bool in this class is set through it.
    /// </summary>
    private Animator h_animator;                               // reference to Ani for finding if hand up anim

    /// <summary>
    /// Stays null until Start (PoliceManStatic only) or playerFind assigns it. The chasing branches
    /// dereference it, relying on playerFind running earlier in the same tick.
    /// </summary>
    private Transform player;                                  // target to aim for

    private StatusInGame status;
    public WeaponController weapon;
    public GameObject WeaponObj;
    /// <summary>
    /// Prefab spawned at the character's position when it dies.
    /// </summary>
    public GameObject moneyBag;

    /// <summary>
    /// Public and set from outside; it is read only by the PoliceManStatic branch, which starts
    /// pursuit on the first tick it is true.
    /// </summary>
    [HideInInspector]
    public bool activeEnemy = false;

    int temp;
    int[] randomNumArray = new int[] { 1, 2, 3 };
    public GameObject blood;
    public AudioSource audioSource;

    bool playerTouch;
    /// <summary>
    /// Becomes true once the character is provoked. It switches the Fighter, Shooter and PoliceMan
    /// branches from wandering to chasing the player.
    /// </summary>
    bool isAttack;
    /// <summary>
    /// Loop condition of ChangePosition. It is cleared on death, in playerFind after the game ends,
    /// and in OnDestroy.
    /// </summary>
    bool isActive;
    /// <summary>
    /// Body that receives the knockback impulse along forceDiraction in Dead.
    /// </summary>
    public Rigidbody forcePoint;
    public CharacterJoint joint;
    /// <summary>
    /// Kept so Dead can stop the same coroutine instance that Start launched.
    /// </summary>
    System.Collections.IEnumerator myCouritine;

    /// <summary>
    /// Inside 2 units, the shooting branches switch to melee ("StartFight") and hide the weapon;
    /// beyond that they fire weapon 0.
    /// </summary>
    float fightrangeDistance = 2f;

    bool isnearOn = false;

    /// <summary>
    /// Latches when PoliceManStatic starts pursuit, so its one-time setup block runs once. It is
    /// cleared again on game over.
    /// </summary>
    bool isPlayerInRange = false;

	// Use this for initialization
    void Start()
    {
        temp = randomNumArray[UnityEngine.Random.Range(0, randomNumArray.Length)];

		h_animator = GetComponent<Animator> ();

        agent = GetComponent<NavMeshAgent>();

        character = GetComponent<ThirdPersonCharacter>();

        status = GetComponent<StatusInGame>();
        isActive = true;
        
        // A static police officer stays in place and only stores the player. Every other type
        // starts walking towards a random point within 200 units.
        if (charaterAction == CharacterAction.PoliceManStatic)
        {
            player = GameController.Instance.MainPlayer;
        }
        else
        {
            agent.SetDestination(RandomNavmeshLocation(200));
        }

        // Created after the components are cached, because ChangePosition reads agent and status
        // on its first step.
        myCouritine = ChangePosition();

        StartCoroutine(myCouritine);
    }

    /// <summary>
    /// Picks a new wander target within 100 units. The method is virtual, so derived classes can
    /// replace how the character wanders.
    /// </summary>
    protected virtual void MuckAbout()
    {
        agent.SetDestination(RandomNavmeshLocation(100));
    }
    

    /// <summary>
    /// Offsets the current position by a random point inside a sphere of the given radius, then
    /// snaps it to the nearest NavMesh point within that same radius, using area mask 1 (the first
    /// area only). If sampling fails it returns Vector3.zero, so the agent heads for the world
    /// origin. Example: at (10,0,10) with radius 100 and offset (30,-5,40), it samples around
    /// (40,-5,50).
    /// </summary>
    public Vector3 RandomNavmeshLocation(float radius)
    {
        randomDirection = UnityEngine.Random.insideUnitSphere * radius;
        randomDirection += transform.position;
        UnityEngine.AI.NavMeshHit hit;
        Vector3 finalPosition = Vector3.zero;
        if (UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }
        return finalPosition;
    }

    /// <summary>
    /// Refreshes player from GameController while the game has neither ended nor succeeded.
    /// Otherwise it clears isActive, so ChangePosition stops after the current tick and player
    /// stays null.
    /// </summary>
    void playerFind()
    {
        if (!GlobalConstant.isGameOver && GlobalConstant.isGameSuccess == false)
        {
            player = GameController.Instance.MainPlayer;
        }
        else
        {
            isActive = false;
        }
    }

    /// <summary>
    /// Passing true enables the ragdoll: bodies become non-kinematic and colliders turn on. Passing
    /// false freezes the bodies and disables the colliders. Dead passes true.
    /// </summary>
    void DisableRagdoll(bool active)
    {
        var rbs = playerRoot.GetComponentsInChildren(typeof(Rigidbody));
        var cc = playerRoot.GetComponentsInChildren(typeof(Collider));

        foreach (Rigidbody rb in rbs)
        {
            rb.isKinematic = !active;
        }
        foreach (Collider c in cc)
        {
            c.enabled = active;
        }
    }


    /// <summary>
    /// A melee hit (tag fightingOrgan while GlobalConstant.isAttack is set) subtracts hitPower and
    /// stores a unit knockback direction pointing from the hitter towards this character. That
    /// direction is later used by Dead.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("fightingOrgan") && GlobalConstant.isAttack)
        {
            forceDiraction = collision.transform.position - transform.position;
            forceDiraction = -forceDiraction.normalized;

            status.hp = status.hp - GlobalConstant.hitPower;
            if (status.hp <= 0)
            {
                // A lethal hit clears both global fight flags here. Dead itself runs on the next
                // Update.
                GlobalConstant.isEnemyFight = false;
                GlobalConstant.isAttack = false;
                // Returning skips the vehicle check, because the character is already dead.
                return;
            }
        }

        if (collision.collider.CompareTag("Vehicle")
                    || collision.collider.CompareTag("vehicle_collider"))
        {
            // Only a vehicle moving faster than 4 m/s kills. At 4 m/s or below, the contact does
            // nothing.
            if (collision.rigidbody.velocity.magnitude > 4f)
            {
                // The first child serves as the spawn point for the blood effect, which is taken
                // from the weapon system's pool.
                Transform bloodPos = gameObject.transform.GetChild(0);
                if (bloodPos != null && blood != null&& WeaponSystem.Pool!=null)
                {
                    WeaponSystem.Pool.Instantiate(
                        blood,
                        bloodPos.transform.position,
                        bloodPos.transform.rotation);
                }

                // Being run over by a player-driven vehicle sets policeManActive. That flag stops
                // Shooters from reacting in RunOnFire.
                if (collision.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
                {
                    GlobalConstant.policeManActive = true;
                }

                // Health is zeroed whatever its value was. forceDiraction is not updated here, so
                // the death knockback uses the last melee direction.
                status.hp = 0;
            }
        }

    }

    /// <summary>
    /// Applies the same melee damage for trigger contacts, then starts the reaction for the
    /// character's type. This path does not update forceDiraction and does not clear
    /// GlobalConstant.isAttack on a lethal hit.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "fightingOrgan" && GlobalConstant.isAttack)
        {
            status.hp = status.hp - GlobalConstant.hitPower;
            if (status.hp <= 0)
            {
                GlobalConstant.isEnemyFight = false;
                return;
            }

            // PoliceManStatic and Other have no case here, so they only take damage.
            switch (charaterAction)
            {
                case CharacterAction.Fighter:

                    WeaponObj.SetActive(true);

                    print("isFighter");
                    isAttack = true;

                    AttackAnimControl(isAttack);
                    GlobalConstant.isEnemyFight = true;

                    // After 8 seconds, MoveControlAfterAttack restores wandering. Every hit
                    // schedules another call, each 8 seconds after its own hit.
                    Invoke("MoveControlAfterAttack", 8f);

                    break;

                case CharacterAction.Runner:

                    // Runner sets isAttack but its ChangePosition branch ignores it. Only the
                    // faster speed and the run animation change.
                    isAttack = true;

                    h_animator.SetBool("isRun", true);
                    h_animator.SetBool("isAttack", true);
                    h_animator.SetBool("RunOnfire", false);
                    agent.speed = 7f;

                    print("RunAttack");

                    break;

                case CharacterAction.Shooter:

                    // Clearing the wander path lets the chase in ChangePosition take over on the
                    // next tick.
                    agent.ResetPath();
                    isAttack = true;
                    h_animator.SetBool("isShooter", true);
                    h_animator.SetBool("RunOnfire", false);

                    GlobalConstant.isEnemyFight = true;
                    break;
                case CharacterAction.PoliceMan:
                    agent.ResetPath();
                    isAttack = true;
                    h_animator.SetBool("isShooter", true);
                    h_animator.SetBool("RunOnfire", false);

                    GlobalConstant.isEnemyFight = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Any exception, such as a missing component or an empty clip array, is logged and the
    /// remaining steps are skipped. The order matters: the animator and ThirdPersonCharacter stop
    /// before the ragdoll is enabled, so physics alone moves the body.
    /// </summary>
    void Dead()
    {
        try
        {
            StopCoroutine(myCouritine);
            
            if (WeaponObj != null)
            {
                WeaponObj.SetActive(false);
            }

            // VelocityChange ignores mass, so each ragdoll body attached through forcePoint gets
            // up to 300 m/s along the unit direction.
            forcePoint.AddForce(forceDiraction * 300, ForceMode.VelocityChange);

            // Destroying this component takes effect at the end of the frame, so the following
            // lines still run.
            Destroy(GetComponent<AICharacterControl>());
            GetComponent<Rigidbody>().isKinematic = true;
            transform.GetComponent<Collider>().isTrigger = true;
            transform.GetComponent<Animator>().enabled = false;
            agent.isStopped = true;
            GetComponent<ThirdPersonCharacter>().enabled = false;
            DisableRagdoll(true);
            GetComponent<AudioSource>().clip = deathSoundClips[UnityEngine.Random.Range(0, deathSoundClips.Length)];
            GetComponent<AudioSource>().Play();

            // The corpse is removed 10 seconds later, which leaves time for the death sound and
            // the ragdoll fall.
            Destroy(gameObject, 10);

            Instantiate(moneyBag, transform.position, transform.rotation);
        }


        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    /// <summary>
    /// Death is detected by polling hp every frame, not at each damage site.
    /// </summary>
    public void Update()
    {
        if (status.hp <= 0)
        {
            Dead();
            isActive = false;
        }
    }

    /// <summary>
    /// Makes the agent stop 14 units short of its destination.
    /// </summary>
    private void ResetStopingDistance()
    {
        agent.stoppingDistance = 14;
    }

    /// <summary>
    /// Main AI loop, running about ten times a second while isActive is true and only while the
    /// agent is enabled. The try/catch around each tick logs an exception, such as a null player,
    /// and the loop continues at the next tick. The rotation lerps use Time.deltaTime, not 0.1. At
    /// 60 fps, a factor of 10 turns about 0.17 of the remaining angle per tick.
    /// </summary>
    public System.Collections.IEnumerator ChangePosition()
    {
        while (isActive)
        {
            try
            {
                if (agent.enabled)
                {
                    if (status.hp <= 0)
                    {
                        Dead();
                        isActive = false;
                    }

                    // The player is looked up only once the character is provoked.
                    if(isAttack && player == null)
                    {
                        playerFind();
                    }

                    switch (charaterAction)
                    {
                        case CharacterAction.Fighter:
                            if (status.hp > 0)
                            {
                                if (isAttack)
                                {
                                    agent.SetDestination(player.transform.position);

                                    targetlook = Quaternion.LookRotation(player.transform.position - transform.position);
                                    transform.rotation = Quaternion.Lerp(transform.rotation, targetlook, Time.deltaTime * 10);

                                    // Within stopping distance, ThirdPersonCharacter is switched
                                    // off so the attack animation plays in place. Beyond it, the
                                    // walking attack animation resumes.
                                    if (agent.remainingDistance <= agent.stoppingDistance)
                                    {
                                        GetComponent<ThirdPersonCharacter>().enabled = false;
                                        h_animator.SetBool("walkInAttack", false);
                                    }
                                    else if (agent.remainingDistance > agent.stoppingDistance)
                                    {
                                        GetComponent<ThirdPersonCharacter>().enabled = true;
                                        h_animator.SetBool("walkInAttack", true);
                                    }

                                }
                                else if (agent.remainingDistance <= agent.stoppingDistance)
                                {
                                    // After reaching its wander target, the character picks a new
                                    // one.
                                    MuckAbout();
                                }
                                else if (agent.remainingDistance > agent.stoppingDistance && status.hp > 0)
                                {
                                    // Halving the desired velocity gives a walking pace. For
                                    // example, a desiredVelocity of (4,0,0) moves the character at
                                    // (2,0,0).
                                    character.Move(agent.desiredVelocity / 2.0f, false, false);
                                }
                                else
                                    character.Move(Vector3.zero, false, false);
                            }
                            break;

                        case CharacterAction.Shooter:
                            if (status.hp > 0)
                            {
                                if (isAttack)
                                {
                                    agent.SetDestination(player.transform.position);

                                    targetlook = Quaternion.LookRotation(player.transform.position - transform.position);
                                    transform.rotation = Quaternion.Lerp(transform.rotation, targetlook, Time.deltaTime * 10);

                                    // Once the Shooter has closed in, it chooses melee or gunfire
                                    // by the straight-line distance to the player.
                                    if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                    {
                                        float distance = Vector3.Distance(player.transform.position, transform.position);

                                        if (distance <= fightrangeDistance)
                                        {
                                            GlobalConstant.isEnemyFight = true;
                                            h_animator.SetBool("StartFight", true);
                                            if (WeaponObj != null)
                                            {
                                                WeaponObj.SetActive(false);
                                            }
                                        }
                                        else
                                        {
                                            if (WeaponObj != null)
                                            {
                                                WeaponObj.SetActive(true);
                                            }

                                            GlobalConstant.isEnemyFight = false;
                                            h_animator.SetBool("StartFight", false);
                                            h_animator.SetBool("weaponOn", true);
                                            if (weapon)
                                            {
                                                weapon.LaunchWeapon(0);
                                            }
                                        }
                                    }
                                    else if (agent.remainingDistance > agent.stoppingDistance
                                        && agent.remainingDistance != Mathf.Infinity && status.hp > 0)
                                    {
                                        if (WeaponObj != null)
                                        {
                                            WeaponObj.SetActive(false);
                                        }

                                        h_animator.SetBool("weaponOn", false);
                                        agent.speed = 6f;
                                        GetComponent<ThirdPersonCharacter>().enabled = true;
                                    }

                                }
                                else if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                {
                                    MuckAbout();
                                }
                                else if (agent.remainingDistance > agent.stoppingDistance && status.hp > 0)
                                {
                                    character.Move(agent.desiredVelocity / 2.0f, false, false);
                                }
                                else
                                    character.Move(Vector3.zero, false, false);

                                // At game over the Shooter drops out of attack mode and plays its
                                // game-over animation. On later ticks it wanders instead.
                                if (GlobalConstant.isGameOver)
                                {
                                    isAttack = false;
                                    h_animator.SetBool("onGameOver", true);
                                }
                            }
                            break;

                        // Runner only wanders. Being hit or scared only raises its speed and
                        // changes its animation.
                        case CharacterAction.Runner:
                            if (status.hp > 0)
                            {
                                if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                {
                                    MuckAbout();
                                }
                                else if (agent.remainingDistance > agent.stoppingDistance && status.hp > 0)
                                {
                                    character.Move(agent.desiredVelocity / 2.0f, false, false);
                                }
                                else
                                    character.Move(Vector3.zero, false, false);
                            }
                            break;

                        case CharacterAction.PoliceManStatic:
                            float distancepolice = Vector3.Distance(player.transform.position, transform.position);

                            // One-time start of pursuit. The agent is enabled and warped to the
                            // current position so it is in step with the transform, then chasing
                            // and firing begin at once.
                            if (activeEnemy && !isPlayerInRange && !GlobalConstant.isGameOver)
                            {
                                isPlayerInRange = true;

                                if (!agent.enabled)
                                {
                                    agent.enabled = true;
                                }

                                agent.speed = 6f;
                                agent.Warp(transform.position);
                                agent.SetDestination(player.transform.position);

                                targetlook = Quaternion.LookRotation(player.transform.position - transform.position);
                                transform.rotation = Quaternion.Lerp(transform.rotation, targetlook, Time.deltaTime * 100);

                                h_animator.SetBool("isShooter", true);

                                if (WeaponObj != null)
                                {
                                    WeaponObj.SetActive(true);
                                }

                                GlobalConstant.isEnemyFight = false;
                                h_animator.SetBool("StartFight", false);
                                h_animator.SetBool("weaponOn", true);
                                if (weapon)
                                {
                                    weapon.LaunchWeapon(0);
                                }

                                if (agent.remainingDistance > agent.stoppingDistance
                                       && agent.remainingDistance != Mathf.Infinity && status.hp > 0)
                                {
                                    HandsUpStop();
                                    if (WeaponObj != null)
                                    {
                                        WeaponObj.SetActive(false);
                                    }

                                    h_animator.SetBool("weaponOn", false);
                                    agent.speed = 6f;
                                    GetComponent<ThirdPersonCharacter>().enabled = true;
                                }
                            }

                            // After the first tick, this behaves like PoliceMan. The hands-up
                            // sound plays while the officer is near the player and stops when it
                            // must run.
                            if (isPlayerInRange)
                            {
                                agent.SetDestination(player.transform.position);

                                targetlook = Quaternion.LookRotation(player.transform.position - transform.position);
                                transform.rotation = Quaternion.Lerp(transform.rotation, targetlook, Time.deltaTime * 10);

                                if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                {
                                    HandsUpPlay();
                                    GetComponent<ThirdPersonCharacter>().enabled = false;
                                    float distance = Vector3.Distance(player.transform.position, transform.position);

                                    if (distance <= fightrangeDistance)
                                    {
                                        GlobalConstant.isEnemyFight = true;
                                        h_animator.SetBool("StartFight", true);
                                        if (WeaponObj != null)
                                        {
                                            WeaponObj.SetActive(false);
                                        }
                                    }
                                    else
                                    {
                                        if (WeaponObj != null)
                                        {
                                            WeaponObj.SetActive(true);
                                        }

                                        GlobalConstant.isEnemyFight = false;
                                        h_animator.SetBool("StartFight", false);
                                        h_animator.SetBool("weaponOn", true);
                                        if (weapon)
                                        {
                                            weapon.LaunchWeapon(0);
                                        }
                                    }

                                }
                                else if (agent.remainingDistance > agent.stoppingDistance
                                    && agent.remainingDistance != Mathf.Infinity && status.hp > 0)
                                {
                                    HandsUpStop();
                                    if (WeaponObj != null)
                                    {
                                        WeaponObj.SetActive(false);
                                    }

                                    h_animator.SetBool("weaponOn", false);
                                    agent.speed = 6f;
                                    GetComponent<ThirdPersonCharacter>().enabled = true;
                                }

                                // At game over the officer returns to wandering and clears the
                                // latch. isGameOver then blocks the setup block from running
                                // again, even though activeEnemy stays true.
                                if (GlobalConstant.isGameOver)
                                {
                                    if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                    {
                                        MuckAbout();
                                    }
                                    else if (agent.remainingDistance > agent.stoppingDistance)
                                    {
                                        character.Move(agent.desiredVelocity / 2.0f, false, false);
                                    }
                                    else
                                        character.Move(Vector3.zero, false, false);

                                    h_animator.SetBool("onGameOver", true);

                                    isPlayerInRange = false;
                                }
                            }
                            break;

                        // Works like Shooter, with the hands-up sound and ThirdPersonCharacter
                        // toggled by distance. The game-over check here runs whatever the hp.
                        case CharacterAction.PoliceMan:
                            if (isAttack)
                            {
                                agent.SetDestination(player.transform.position);

                                targetlook = Quaternion.LookRotation(player.transform.position - transform.position);
                                transform.rotation = Quaternion.Lerp(transform.rotation, targetlook, Time.deltaTime * 10);

                                if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                {
                                    HandsUpPlay();
                                    GetComponent<ThirdPersonCharacter>().enabled = false;
                                    float distance = Vector3.Distance(player.transform.position, transform.position);

                                    if (distance <= fightrangeDistance)
                                    {
                                        GlobalConstant.isEnemyFight = true;
                                        h_animator.SetBool("StartFight", true);
                                        if (WeaponObj != null)
                                        {
                                            WeaponObj.SetActive(false);
                                        }
                                    }
                                    else
                                    {
                                        if (WeaponObj != null)
                                        {
                                            WeaponObj.SetActive(true);
                                        }

                                        GlobalConstant.isEnemyFight = false;
                                        h_animator.SetBool("StartFight", false);
                                        h_animator.SetBool("weaponOn", true);
                                        if (weapon)
                                        {
                                            weapon.LaunchWeapon(0);
                                        }
                                    }

                                }
                                else if (agent.remainingDistance > agent.stoppingDistance
                                    && agent.remainingDistance != Mathf.Infinity && status.hp > 0)
                                {
                                    HandsUpStop();
                                    if (WeaponObj != null)
                                    {
                                        WeaponObj.SetActive(false);
                                    }

                                    h_animator.SetBool("weaponOn", false);
                                    agent.speed = 6f;
                                    GetComponent<ThirdPersonCharacter>().enabled = true;
                                }

                            }
                            else if (status.hp > 0)
                            {
                                if (agent.remainingDistance <= agent.stoppingDistance && status.hp > 0)
                                {
                                    MuckAbout();
                                }
                                else if (agent.remainingDistance > agent.stoppingDistance && status.hp > 0)
                                {
                                    character.Move(agent.desiredVelocity / 2.0f, false, false);
                                }
                                else
                                    character.Move(Vector3.zero, false, false);
                            }

                            if (GlobalConstant.isGameOver)
                            {
                                isAttack = false;
                                h_animator.SetBool("onGameOver", true);
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            // The 0.1-second wait sets the AI tick rate. Any change to it scales how often paths
            // are set and weapons fire.
            yield return new WaitForSeconds(0.1f);

        }
    }

    /// <summary>
    /// Stops the hands-up clip only if it is playing, so calling this on every tick is harmless.
    /// </summary>
    public void HandsUpStop()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

    }

    /// <summary>
    /// Starts the clip only when it is silent, so calls on every tick do not restart it.
    /// </summary>
    public void HandsUpPlay()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }

    }

    /// <summary>
    /// Reaction for outside callers. A dead character ignores it. Fighter and Runner flee at speed
    /// 6 unless the player is in a vehicle, a Shooter turns hostile unless policeManActive is set,
    /// and PoliceMan always turns hostile.
    /// </summary>
    public void RunOnFire()
    {
        if (status.hp <= 0)
        {
            return;
        }

        switch (charaterAction)
        {
            case CharacterAction.Fighter:
                if (!GlobalConstant.isOnVehicle)
                {
                    h_animator.SetBool("RunOnfire", true);
                    agent.speed = 6;
                }

                break;

            case CharacterAction.Runner:
                if (!GlobalConstant.isOnVehicle)
                {
                    h_animator.SetBool("RunOnfire", true);
                    agent.speed = 6f;
                }
                break;

            case CharacterAction.Shooter:
                if (!GlobalConstant.policeManActive)
                {
                    agent.ResetPath();
                    isAttack = true;
                    h_animator.SetBool("isShooter", true);
                    h_animator.SetBool("RunOnfire", false);
                }
                break;
            case CharacterAction.PoliceMan:
                {
                    agent.ResetPath();
                    isAttack = true;
                    h_animator.SetBool("isShooter", true);
                    h_animator.SetBool("RunOnfire", false);
                }
                break;
        }
    }

    /// <summary>
    /// Ends a Fighter's 8-second counterattack. It hides the weapon, clears the fight flag and
    /// isAttack, and sends the character back to wandering at speed 7. The agent is enabled before
    /// ResetPath and MuckAbout, which both act on it.
    /// </summary>
    void MoveControlAfterAttack()
    {
        GlobalConstant.isEnemyFight = false;
        GetComponent<ThirdPersonCharacter>().enabled = true;
        WeaponObj.SetActive(false);
        agent.speed = 7;
        isAttack = false;
        AttackAnimControl(isAttack);
        agent.enabled = true;
        agent.ResetPath();
        MuckAbout();
    }

    /// <summary>
    /// Sets "isAttack" to the argument and "isRun" and "RunOnfire" to its opposite. true means
    /// attacking in place, and false means running away.
    /// </summary>
    void AttackAnimControl(bool h_attack)
    {
        h_animator.SetBool("isAttack", h_attack);
        h_animator.SetBool("isRun", !h_attack);
        h_animator.SetBool("RunOnfire", !h_attack);
    }

    private void OnDestroy()
    {
        // Clearing isActive ends the ChangePosition loop.
        isActive = false;
    }
}
