/*
 * Turns keyboard or touch input into movement, fighting, shooting, running and exercise-exit
 * actions for a ThirdPersonCharacter, with most state shared through static GlobalConstant flags.
 * Update refreshes the camera reference, keeps the animator's reload flag in step, latches jump
 * presses and shows gym equipment. FixedUpdate branches on GameControl.manager.controlMode. In
 * either mode it sets animator booleans, shows or hides gun and muzzle-flash objects, and toggles
 * touch zones between a shooting layout and a fighting layout. It then builds a camera-relative
 * move vector for m_Character.Move. ShootControl, GunHide, HideAllGuns and GunShow share one rule:
 * hide every entry of GunsObjects, then show the one at GlobalConstant.CurrrentGun.
 */
using System;
using UnityEngine;

[RequireComponent(typeof (ThirdPersonCharacter))]
public class ThirdPersonUserControl : MonoBehaviour
{
    private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
    private Transform m_Cam;                  // A reference to the main camera in the scenes transform
    /// <summary>
    /// Set in Update and cleared only after m_Character.Move in FixedUpdate. A one-frame button
    /// press therefore survives until the next physics step, even when no FixedUpdate runs in the
    /// frame of the press.
    /// </summary>
    private bool m_Jump;
    public Camera TPSCamera;
    private Animator animator;
    /// <summary>
    /// Indexed directly by GlobalConstant.CurrrentGun, which comes from purchased gun ids. Entry n
    /// must be the object for gun id n, and the array must be longer than the largest id.
    /// </summary>
    public GameObject[] GunsObjects;
    private TouchController touchControl;

    [System.Serializable]
    public class FireMuzzulle
    {
        public GameObject firMuzzul;
        public float fireRate = 0.1f;
    }
    public FireMuzzulle[] firMuzzules;
    /// <summary>
    /// Update and FixedUpdate read entries 0, 1 and 2 directly, so this needs at least three
    /// elements. Entries 0 and 1 go with the bicep flag and entry 2 with the weight flag.
    /// </summary>
    public GameObject[] gymEquipment;
    public GameObject swimingSoundSource;
    /// <summary>
    /// Whichever of these two applies is written into m_Character.m_MoveSpeedMultiplier on every
    /// physics step that runs the run handling.
    /// </summary>
    public float normalSpeed;
    public float fastSpeed;

    /// <summary>
    /// Kept as fields, so if controlMode is neither simple nor touch, the last values read are
    /// reused by the move calculation.
    /// </summary>
    private float h;
    private float v;
    private bool isRun = false;
    private bool gunHide=false;
    /// <summary>
    /// Time of the last muzzle flash, not of the next one. A flash is allowed once Time.time passes
    /// this value plus the current gun's fireRate.
    /// </summary>
    private float nextFireTime;
    public Transform cameraTransform { get; set; }


    /// <summary>
    /// Resets the shared reload and shoot-pose flags and picks the starting control layout from
    /// GlobalConstant.Mode. Mode 3 starts in shooting control, and every other mode starts with
    /// shooting off.
    /// </summary>
    public void Start()
    {
        GlobalConstant.isReloadingTime = false;
        touchControl = GameController.Instance.touchController;
        if (GlobalConstant.Mode != 3)
        {
            GlobalConstant.isShootControlOn = false;

        }
        else
        {
            GlobalConstant.isShootControlOn = true;
        }
        GlobalConstant.shootPos = false;
        animator = GetComponent<Animator>();

        if (Camera.main != null)
        {
            m_Cam = Camera.main.transform;
            TPSCamera = Camera.main;
        }

        // get the third person character ( this should never be null due to require component )
        m_Character = GetComponent<ThirdPersonCharacter>();
        // ShootControl uses touchControl and animator, so this call must stay after both are
        // assigned above.
        if (GlobalConstant.Mode == 3)
        {
            ShootControl();
        }
    }


    /// <summary>
    /// Per-frame housekeeping that does not depend on physics timing.
    /// </summary>
    private void Update()
    {
        // Picks up the main camera again if it was missing or destroyed at Start. FixedUpdate
        // reads TPSCamera for aiming, so a missing camera there throws and is caught.
        if (TPSCamera == null)
        {
            if (Camera.main != null)
            {
                m_Cam = Camera.main.transform;
                TPSCamera = Camera.main;
            }
        }
        if (m_Character == null)
        {
            m_Character = GetComponent<ThirdPersonCharacter>();

        }
        // Mirrors the shared reload flag into the animator every frame. Reloading set by other
        // code is therefore shown even when no firing input is handled.
        animator.SetBool("isReloading", GlobalConstant.isReloadingTime);
        // Only polls while no jump is pending, so a later frame without a press cannot clear a
        // jump that FixedUpdate has not yet used.
        if (!m_Jump)
        {
            if (GameControl.manager.controlMode == ControlMode.simple)
            {
                m_Jump = Input.GetButtonDown("Jump");
            }
            else if (GameControl.manager.controlMode == ControlMode.touch)
            {
                m_Jump = CFInput.GetButtonDown("Jump");
            }
        }

        // Only switches equipment on. Turning it off happens in the exercise-exit handling in
        // FixedUpdate, which also clears these flags.
        if (GlobalConstant.isBicepEquipment)
        {
            if (!gymEquipment[0].activeSelf)
            {
                gymEquipment[0].SetActive(true);
                gymEquipment[1].SetActive(true);
            }
        }
        if (GlobalConstant.isWeightEquipment)
        {
            if (!gymEquipment[2].activeSelf)
            {
                gymEquipment[2].SetActive(true);
            }
        }
    }


    // Fixed update is called in sync with physics
    private void FixedUpdate()
    {

        // Everything, including the final Move call, is inside the try. An exception such as an
        // out-of-range gun index or a null camera logs its message and skips the rest of that
        // physics step.
        try
        {
            if (GlobalConstant.Mode == 3)
            {
                // Turns the body to face the camera's yaw plus 10 degrees. With the default 0.02 s
                // fixed step, Time.deltaTime * 100 is 2, and Slerp clamps that to 1, so the
                // rotation snaps to the target instead of easing.
                Quaternion tN = Quaternion.Euler(0f, TPSCamera.transform.rotation.eulerAngles.y + 10f, 0f);
                transform.rotation = Quaternion.Slerp(transform.rotation, tN, Time.deltaTime * 100);
            }
            // Keyboard branch. The touch branch below mirrors most of it with CFInput buttons, but
            // with its own extra checks.
            if (GameControl.manager.controlMode == ControlMode.simple)
            {
                // Exercise exit: clears both equipment flags, hides all equipment and stops the
                // exercise animations. It also hides touch zone 10 and re-enables the first stick.
                if (Input.GetKey(KeyCode.L))
                {
                    GlobalConstant.isWeightEquipment = false;
                    GlobalConstant.isBicepEquipment = false;
                    for (int i = 0; i < gymEquipment.Length; i++)
                    {
                        gymEquipment[i].SetActive(false);
                    }
                    animator.SetBool("exbicep", false);
                    animator.SetBool("exweight", false);
                    animator.SetBool("exrunning", false);
                    touchControl.touchZones[10].disableGui = true;
                    touchControl.touchZones[10].enableGetButton = false;
                    touchControl.sticks[0].disableGui = false;
                    touchControl.sticks[0].enableGetAxis = true;
                    int[] purchasedGuns = Data.Instance.GetPurchaseGunsList();

                }

                if (Input.GetKey(KeyCode.K))
                {
                    animator.SetBool("isDance", true);
                }
                else
                {
                    animator.SetBool("isDance", false);
                }
                // Re-shows only the current gun on every physics step while shooting control is
                // on. A change to CurrrentGun made elsewhere is therefore picked up here in
                // keyboard mode.
                if (GlobalConstant.isShootControlOn)
                {
                    for (int i = 0; i < GunsObjects.Length; i++)
                    {
                        GunsObjects[i].SetActive(false);
                    }
                    GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
                }

                h = Input.GetAxis("Horizontal");
                v = Input.GetAxis("Vertical");
                // Any axis input, in either direction, turns on the swimming sound while swimming.
                // Leaving the water always turns it off.
                if (GlobalConstant.isSwmming)
                {
                    // Any axis input, in either direction, counts as swimming.
                    if (h != 0f || v != 0f)
                    {
                        swimingSoundSource.SetActive(true);
                    }
                    else
                    {
                        swimingSoundSource.SetActive(false);
                    }
                }
                else
                {
                    swimingSoundSource.SetActive(false);
                }

                // Holding V aims with the pistol pose or the rifle pose. Unlike the touch path,
                // this path checks neither ammo, game over nor whether shooting control is on.
                if (GlobalConstant.isPistol)
                {
                    if (Input.GetKey(KeyCode.V))
                    {
                        animator.SetBool("isPistol", true);
                        GlobalConstant.shootPos = true;
                        Quaternion t = Quaternion.Euler(0.0f, TPSCamera.transform.rotation.eulerAngles.y + 10, 0.0f);
                        transform.rotation = Quaternion.Slerp(transform.rotation, t, Time.deltaTime * 100);
                        // firtFireTime is a shared countdown that is only reduced while the
                        // trigger is held. While it is still zero or above, the return ends the
                        // whole FixedUpdate, so the run handling and m_Character.Move below are
                        // not reached in those steps.
                        GlobalConstant.firtFireTime -= Time.deltaTime;
                        if (GlobalConstant.firtFireTime >= 0f)
                        {
                            return;
                        }
                        // Makes the flash a pulse. For example, with a fireRate of 0.1 and a last
                        // flash at 5.00, a step at 5.06 turns the flash off, and a step at 5.12
                        // turns it on and moves nextFireTime to 5.12.
                        if (Time.time > nextFireTime + firMuzzules[GlobalConstant.CurrrentGun].fireRate)
                        {
                            nextFireTime = Time.time;
                            // During a reload the flash is kept off, but nextFireTime still
                            // advances.
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(!GlobalConstant.isReloadingTime);
                        }
                        else
                        {
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                        }
                    }
                    else
                    {
                        // Releasing the trigger leaves the aim pose, clears the shared shoot flag
                        // and always hides the current gun's flash.
                        animator.SetBool("isPistol", false);
                        GlobalConstant.shootPos = false;
                        firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                    }


                }
                else
                {
                    if (Input.GetKey(KeyCode.V))
                    {
                        GlobalConstant.shootPos = true;
                        animator.SetBool("isShooting", true);
                        Quaternion t = Quaternion.Euler(0.0f, TPSCamera.transform.rotation.eulerAngles.y + 10, 0.0f);
                        transform.rotation = Quaternion.Slerp(transform.rotation, t, Time.deltaTime * 100);
                        GlobalConstant.firtFireTime -= Time.deltaTime;
                        if (GlobalConstant.firtFireTime >= 0f)
                        {
                            return;
                        }
                        if (Time.time > nextFireTime + firMuzzules[GlobalConstant.CurrrentGun].fireRate)
                        {
                            nextFireTime = Time.time;
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(!GlobalConstant.isReloadingTime);
                        }
                        else
                        {
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                        }

                    }
                    else
                    {
                        animator.SetBool("isShooting", false);
                        GlobalConstant.shootPos = false;
                        firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                    }
                }



                // Sprint only while stamina is above zero. This file only reads playerStamina and
                // publishes isFastRunnig for other code to use.
                if (Input.GetKey(KeyCode.LeftShift))
                {

                    if (GlobalConstant.playerStamina > 0f)
                    {
                        animator.SetBool("isRunFast", true);
                        // Forces full forward input, so sprinting moves the character along the
                        // camera's forward direction even with no vertical input.
                        v = 1f;
                        m_Character.m_MoveSpeedMultiplier = fastSpeed;
                        isRun = true;
                        GlobalConstant.isFastRunnig = true;
                    }
                    else
                    {
                        animator.SetBool("isRunFast", false);
                        isRun = false;
                        m_Character.m_MoveSpeedMultiplier = normalSpeed;
                        GlobalConstant.isFastRunnig = false;
                    }
                }
                else
                {
                    animator.SetBool("isRunFast", false);
                    isRun = false;
                    m_Character.m_MoveSpeedMultiplier = normalSpeed;
                    GlobalConstant.isFastRunnig = false;
                }


                // Switches to shooting control using the first purchased gun. This needs a
                // non-empty purchase list, and its id must be a valid index into GunsObjects.
                if (Input.GetKey(KeyCode.B))
                {
                    int[] purchasedGuns = Data.Instance.GetPurchaseGunsList();

                    GlobalConstant.CurrrentGun = purchasedGuns[0];
                    GlobalConstant.isShootControlOn = true;
                    GlobalConstant.isChangeControllToFire = true;

                    // Always true here because the flag was set just above. The block simply shows
                    // only the chosen gun.
                    if (GlobalConstant.isShootControlOn)
                    {
                        for (int i = 0; i < GunsObjects.Length; i++)
                        {
                            GunsObjects[i].SetActive(false);
                        }
                        GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
                    }
                    // Shooting layout: zones 0, 1 and 8 are shown and enabled, and zones 2, 5 and
                    // 6 are hidden and disabled.
                    touchControl.touchZones[0].disableGui = false;
                    touchControl.touchZones[0].enableGetButton = true;
                    touchControl.touchZones[1].disableGui = false;
                    touchControl.touchZones[1].enableGetButton = true;
                    touchControl.touchZones[8].disableGui = false;
                    touchControl.touchZones[8].enableGetButton = true;
                    touchControl.touchZones[2].disableGui = true;
                    touchControl.touchZones[2].enableGetButton = false;
                    touchControl.touchZones[5].disableGui = true;
                    touchControl.touchZones[5].enableGetButton = false;
                    touchControl.touchZones[6].disableGui = true;
                    touchControl.touchZones[6].enableGetButton = false;
                }
                // Fighting layout, the exact reverse of the shooting layout: guns are hidden,
                // zones 0, 1 and 8 are turned off and zones 2, 5 and 6 are turned on.
                if (Input.GetKeyDown(KeyCode.T))
                {
                    GlobalConstant.isShootControlOn = false;

                    for (int i = 0; i < GunsObjects.Length; i++)
                    {
                        GunsObjects[i].SetActive(false);
                    }
                    touchControl.touchZones[0].disableGui = true;
                    touchControl.touchZones[0].enableGetButton = false;
                    touchControl.touchZones[1].disableGui = true;
                    touchControl.touchZones[1].enableGetButton = false;
                    touchControl.touchZones[8].disableGui = true;
                    touchControl.touchZones[8].enableGetButton = false;
                    touchControl.touchZones[2].disableGui = false;
                    touchControl.touchZones[2].enableGetButton = true;
                    touchControl.touchZones[5].disableGui = false;
                    touchControl.touchZones[5].enableGetButton = true;
                    touchControl.touchZones[6].disableGui = false;
                    touchControl.touchZones[6].enableGetButton = true;

                }

            }
            else if (GameControl.manager.controlMode == ControlMode.touch)
            {
                // Touch version of the exercise exit. It does the same resets as the L key, driven
                // by the ExerciseExit button.
                if (CFInput.GetButton("ExerciseExit"))
                {
                    GlobalConstant.isWeightEquipment = false;
                    GlobalConstant.isBicepEquipment = false;
                    for (int i = 0; i < gymEquipment.Length; i++)
                    {
                        gymEquipment[i].SetActive(false);
                    }
                    animator.SetBool("exbicep", false);
                    animator.SetBool("exweight", false);
                    animator.SetBool("exrunning", false);
                    touchControl.touchZones[10].disableGui = true;
                    touchControl.touchZones[10].enableGetButton = false;
                    touchControl.sticks[0].disableGui = false;
                    touchControl.sticks[0].enableGetAxis = true;

                }

                if (CFInput.GetButton("Dance"))
                {
                    animator.SetBool("isDance", true);
                }
                else
                {
                    animator.SetBool("isDance", false);
                }
               
                // While isguide is set, movement input is zeroed. Sprinting is also refused
                // further down, so the character stays put.
                if (GlobalConstant.isguide)
                {
                    h = 0;
                    v = 0;
                }
                else
                {
                    h = CFInput.GetAxis("Horizontal");
                    v = CFInput.GetAxis("Vertical");
                }
                if (GlobalConstant.isSwmming)
                {
                    if (h != 0f || v != 0f)
                    {
                        swimingSoundSource.SetActive(true);
                    }
                    else
                    {
                        swimingSoundSource.SetActive(false);
                    }
                }
                else
                {
                    swimingSoundSource.SetActive(false);
                }
                // In touch mode, firing is handled only while shooting control is on. Game state
                // and ammo are checked before any aiming.
                if (GlobalConstant.isShootControlOn)
                {
                    if (GlobalConstant.isPistol)
                    {
                        if (CFInput.GetButton("Fire1"))
                        {
                            // On game over or success, the flash is hidden, the reload flag is
                            // cleared and the step ends before movement.
                            if (GlobalConstant.isGameOver || GlobalConstant.isGameSuccess)
                            {
                                firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);

                                GlobalConstant.isReloadingTime = false;
                                return;
                            }

                            // With no ammo, holding Fire1 does nothing: no aim pose, no rotation
                            // and no countdown. Whatever pose and flash were set on the previous
                            // step stay as they were.
                            if (GlobalConstant.ammoCount > 0)
                            {
                                animator.SetBool("isPistol", true);
                                GlobalConstant.shootPos = true;
                                Quaternion t = Quaternion.Euler(0.0f, TPSCamera.transform.rotation.eulerAngles.y + 10, 0.0f);
                                transform.rotation = Quaternion.Slerp(transform.rotation, t, Time.deltaTime * 100);
                                GlobalConstant.firtFireTime -= Time.deltaTime;
                                // Same shared countdown and early return as the keyboard path.
                                // Holding fire skips Move until firtFireTime drops below zero.
                                if (GlobalConstant.firtFireTime >= 0f)
                                {
                                    return;
                                }
                                // Same pulse timing as the keyboard path. The flash turns on for
                                // one step once fireRate seconds have passed since the last flash,
                                // and is otherwise forced off.
                                if (Time.time > nextFireTime + firMuzzules[GlobalConstant.CurrrentGun].fireRate)
                                {
                                    nextFireTime = Time.time;
                                    firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(!GlobalConstant.isReloadingTime);
                                }
                                else
                                {
                                    firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            animator.SetBool("isPistol", false);
                            GlobalConstant.shootPos = false;
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                        }


                    }
                    else
                    {
                        if (CFInput.GetButton("Fire1"))
                        {
                            if (GlobalConstant.isGameOver || GlobalConstant.isGameSuccess)
                            {
                                firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                                GlobalConstant.isReloadingTime = false;
                                return;
                            }
                            if (GlobalConstant.ammoCount > 0)
                            {
                                animator.SetBool("isShooting", true);
                                GlobalConstant.shootPos = true;
                                Quaternion t = Quaternion.Euler(0.0f, TPSCamera.transform.rotation.eulerAngles.y + 10, 0.0f);
                                transform.rotation = Quaternion.Slerp(transform.rotation, t, Time.deltaTime * 100);
                                GlobalConstant.firtFireTime -= Time.deltaTime;
                                if (GlobalConstant.firtFireTime >= 0f)
                                {
                                    return;
                                }
                                if (Time.time > nextFireTime + firMuzzules[GlobalConstant.CurrrentGun].fireRate)
                                {
                                    nextFireTime = Time.time;
                                    firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(!GlobalConstant.isReloadingTime);
                                }
                                else
                                {
                                    firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                                }
                            }

                        }
                        else
                        {
                            animator.SetBool("isShooting", false);
                            GlobalConstant.shootPos = false;
                            firMuzzules[GlobalConstant.CurrrentGun].firMuzzul.SetActive(false);
                        }
                    }
                }
                // Touch sprint. Same as the keyboard version, with the extra rule that guide mode
                // blocks it.
                if (CFInput.GetButton("Run"))
                {

                    if (GlobalConstant.playerStamina > 0f && !GlobalConstant.isguide)
                    {
                        animator.SetBool("isRunFast", true);
                        v = 1f;
                        m_Character.m_MoveSpeedMultiplier = fastSpeed;
                        isRun = true;
                        GlobalConstant.isFastRunnig = true;
                    }
                    else
                    {
                        animator.SetBool("isRunFast", false);
                        isRun = false;
                        m_Character.m_MoveSpeedMultiplier = normalSpeed;
                        GlobalConstant.isFastRunnig = false;
                    }
                }
                else
                {
                    animator.SetBool("isRunFast", false);
                    isRun = false;
                    m_Character.m_MoveSpeedMultiplier = normalSpeed;
                    GlobalConstant.isFastRunnig = false;
                }


                // Touch counterpart of the B key. It picks the first purchased gun, shows it and
                // applies the shooting zone layout.
                if (CFInput.GetButtonDown("SwichControlShoot"))
                {
                    GlobalConstant.isChangeControllToFire = true;
                    int[] purchasedGuns = Data.Instance.GetPurchaseGunsList();

                    GlobalConstant.CurrrentGun = purchasedGuns[0] ;
                    GlobalConstant.isShootControlOn = true;

                    if (GlobalConstant.isShootControlOn)
                    {
                        for (int i = 0; i < GunsObjects.Length; i++)
                        {
                            GunsObjects[i].SetActive(false);
                        }
                        GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
                    }

                    touchControl.touchZones[0].disableGui = false;
                    touchControl.touchZones[0].enableGetButton = true;
                    touchControl.touchZones[1].disableGui = false;
                    touchControl.touchZones[1].enableGetButton = true;
                    touchControl.touchZones[8].disableGui = false;
                    touchControl.touchZones[8].enableGetButton = true;
                    touchControl.touchZones[2].disableGui = true;
                    touchControl.touchZones[2].enableGetButton = false;
                    touchControl.touchZones[5].disableGui = true;
                    touchControl.touchZones[5].enableGetButton = false;
                    touchControl.touchZones[6].disableGui = true;
                    touchControl.touchZones[6].enableGetButton = false;
                }
                // Touch counterpart of the T key. It applies the fighting layout and hides every
                // gun.
                if (CFInput.GetButtonDown("SwichControlFight"))
                {
                    GlobalConstant.isShootControlOn = false;

                    for (int i = 0; i < GunsObjects.Length; i++)
                    {
                        GunsObjects[i].SetActive(false);
                    }
                    touchControl.touchZones[0].disableGui = true;
                    touchControl.touchZones[0].enableGetButton = false;
                    touchControl.touchZones[1].disableGui = true;
                    touchControl.touchZones[1].enableGetButton = false;
                    touchControl.touchZones[8].disableGui = true;
                    touchControl.touchZones[8].enableGetButton = false;
                    touchControl.touchZones[2].disableGui = false;
                    touchControl.touchZones[2].enableGetButton = true;
                    touchControl.touchZones[5].disableGui = false;
                    touchControl.touchZones[5].enableGetButton = true;
                    touchControl.touchZones[6].disableGui = false;
                    touchControl.touchZones[6].enableGetButton = true;
                }
                // One-shot request set by other code. It shows only the current gun and then
                // clears the flag, so it acts once per request.
                if (GlobalConstant.isSwitchButtonPress)
                {
                    for (int i = 0; i < GunsObjects.Length; i++)
                    {
                        GunsObjects[i].SetActive(false);
                    }
                    GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
                    GlobalConstant.isSwitchButtonPress = false;

                }
            }
            // calculate move direction to pass to character
            bool crouch = Input.GetKey(KeyCode.C);
            Vector3 m_CamForward;
            Vector3 m_Move;

            // Camera-relative movement. Flattening to XZ and normalizing keeps speed the same
            // whatever the pitch: a camera forward of (0, -0.5, 0.87) becomes (0, 0, 1).
            if (m_Cam != null)
            {
                // calculate camera relative direction to move:
                m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                // Not normalized. Full diagonal input (h = 1, v = 1) gives a vector of length
                // about 1.41, and it is passed to Move as is.
                m_Move = v * m_CamForward + h * m_Cam.right;
            }
            else
            {
                // we use world-relative directions in the case of no main camera
                m_Move = v * Vector3.forward + h * Vector3.right;
            }
       
            // Crouch comes from the C key in both control modes. The pending jump is used here and
            // then cleared, so each latched press causes at most one jump.
            m_Character.Move(m_Move, crouch, m_Jump);
            m_Jump = false;


        }
        catch (Exception e)
        {

            // Only the exception message is logged, not the stack trace.
            Debug.LogError(e.Message);
        }
    }



    /// <summary>
    /// Sets up shooting control at start in mode 3. It selects the first purchased gun, shows only
    /// that gun, enables touch zone 0 and sets the start animator flag for pistol or rifle.
    /// </summary>
    private void ShootControl()
    {
        GlobalConstant.isChangeControllToFire = true;
        int[] purchasedGuns = Data.Instance.GetPurchaseGunsList();

        // Needs at least one purchased gun, because index 0 is read without a length check.
        GlobalConstant.CurrrentGun = purchasedGuns[0];
        GlobalConstant.isShootControlOn = true;

        if (GlobalConstant.isShootControlOn)
        {
            for (int i = 0; i < GunsObjects.Length; i++)
            {
                GunsObjects[i].SetActive(false);
            }
            GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
        }
        // Only zone 0 is enabled here, unlike the full shooting layout used by the switch buttons.
        touchControl.touchZones[0].disableGui = false;
        touchControl.touchZones[0].enableGetButton = true;
        if (GlobalConstant.isPistol)
        {
            animator.SetBool("isSMpistol", true);
        }
        else
        {
            animator.SetBool("isSMGun", true);
        }
    }

    /// <summary>
    /// Calls BagOf on the ArrowManager on the same object, then hides every gun only when shooting
    /// control is on. The current gun choice is left unchanged, so GunShow can bring the same gun
    /// back.
    /// </summary>
    public void GunHide()
    {
        GetComponent<ArrowManager>().BagOf();
        if (GlobalConstant.isShootControlOn)
        {
            for (int i = 0; i < GunsObjects.Length; i++)
            {
                GunsObjects[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Hides every gun whatever the shooting control state, and changes no shared flags.
    /// </summary>
    public void HideAllGuns() {
        for (int i = 0; i < GunsObjects.Length; i++) {
            GunsObjects[i].SetActive(false);
        }
    }
    /// <summary>
    /// Shows only the current gun when shooting control is on, and otherwise does nothing. It pairs
    /// with GunHide.
    /// </summary>
    public void GunShow()
    {
        if (GlobalConstant.isShootControlOn)
        {
            for (int i = 0; i < GunsObjects.Length; i++)
            {
                GunsObjects[i].SetActive(false);
            }
            GunsObjects[GlobalConstant.CurrrentGun].SetActive(true);
        }
    }
}
