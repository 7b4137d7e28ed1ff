/*
 * Handles the character's melee attacks. In simple control mode, FixedUpdate polls keys X and Z;
 * otherwise it uses CFInput's punch and kick buttons. Each attack turns the character toward the
 * camera's yaw, sets an Animator bool, and schedules its sounds and its stop call with Invoke.
 * isPress blocks new attacks until the stop call clears it, and GlobalConstant.isAttack mirrors
 * that window.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FightController : MonoBehaviour {

    private Animator animator;

    public AudioClip[] punchSound;
    public AudioClip[] kickSound;

    private AudioSource source;

    Camera TPSCamera;
    /// <summary>
    /// This is true from the start of an attack until its stop method runs, and both input branches
    /// check it, so presses during an attack are ignored rather than queued.
    /// </summary>
    bool isPress;

    private int animstate;
    private int runStateHash = Animator.StringToHash("Base Layer.Run");
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so indexing this array picks 0 or 1 with
    /// equal chance.
    /// </summary>
    private int[] kickAnimStateSequence = { 0, 1 };
    void Start () {

      
        


            animator = GetComponent<Animator>();

        source = GetComponent<AudioSource>();

            TPSCamera = Camera.main;

        // Resets the shared water flag that FootStepController sets and clears on water triggers.
        GlobalConstant.isWalkOnWater = false;

    }
	

	void FixedUpdate ()
    {
        // Simple mode uses GetKey, so holding X or Z starts another attack as soon as the stop
        // call clears isPress; the CFInput branch needs a fresh press.
        if (GameControl.manager.controlMode == ControlMode.simple)
        {
            /* punch */
            if (Input.GetKey(KeyCode.X) && !isPress)
            {
                //Control direction to punch direction
                Quaternion rotation = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y+10f, 0);

                // Inside FixedUpdate, deltaTime is the fixed step, so 0.02 s gives t = 2; Slerp
                // clamps t to 1, and the character snaps to the camera yaw plus 10 degrees in one
                // step.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation,
                                                       Time.deltaTime * 100.0f);

                // This is set before the kick check runs in the same step, so if both keys are
                // held the punch wins.
                isPress = true;

                animator.SetBool("isPunch", true);

               
                Invoke("PunchSoundPlay1", 0.6f);

                Invoke("PunchSoundPlay2", 1.2f);

                // A punch plays sounds at 0.6 s and 1.2 s and unlocks input at 1.4 s; a kick
                // unlocks at 0.9 s.
                Invoke("PunchStop", 1.4f);

                GlobalConstant.isAttack = true;
            }
            /* kick */
            if (Input.GetKey(KeyCode.Z) && !isPress)
            {

               Quaternion rotation = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10f, 0);

                transform.rotation = Quaternion.Slerp(transform.rotation, rotation,
                                                       Time.deltaTime * 100.0f);



                animstate = kickAnimStateSequence[UnityEngine.Random.Range(0, kickAnimStateSequence.Length)];

                if (animstate == 0)
                {
                    isPress = true;

                   

                    animator.SetBool("isKick", true);

                    Invoke("kickSoundPlay", 0.6f);

                    Invoke("KickStop", 0.9f);

                    GlobalConstant.isAttack = true;

                   
                }
                else if (animstate == 1)
                {
                    isPress = true;

                     
                  

                    animator.SetBool("isKick2", true);

                    Invoke("kickSoundPlay", 0.6f);

                    Invoke("KickStop2", 0.9f);

                    GlobalConstant.isAttack = true;
                }

            }
        }
        else
        {
            /* punch */
            if (CFInput.GetButtonDown("punch") && !isPress)
            {
                //Control direction to punch direction
                Quaternion rotation = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10f, 0);

                transform.rotation = Quaternion.Slerp(transform.rotation, rotation,
                                                       Time.deltaTime * 100.0f);

                isPress = true;

                animator.SetBool("isPunch", true);


                Invoke("PunchSoundPlay1", 0.6f);

                Invoke("PunchSoundPlay2", 1.2f);

                Invoke("PunchStop", 1.4f);

                GlobalConstant.isAttack = true;
            }
            /* kick */
            if (CFInput.GetButtonDown("kick") && !isPress)
            {

                animstate = kickAnimStateSequence[UnityEngine.Random.Range(0, kickAnimStateSequence.Length)];

                Quaternion rotation = Quaternion.Euler(0, TPSCamera.transform.rotation.eulerAngles.y + 10f, 0);

                transform.rotation = Quaternion.Slerp(transform.rotation, rotation,
                                                       Time.deltaTime * 100.0f);


                if (animstate == 0)
                {
                    isPress = true;



                    animator.SetBool("isKick", true);

                    Invoke("kickSoundPlay", 0.5f);

                    Invoke("KickStop", 0.9f);

                    GlobalConstant.isAttack = true;


                
                }
                else if (animstate == 1)
                {
                    isPress = true;




                    animator.SetBool("isKick2", true);

                    Invoke("kickSoundPlay", 0.5f);

                    Invoke("KickStop2", 0.9f);

                    GlobalConstant.isAttack = true;
                }

            }
        }
       
    }
    /// <summary>
    /// Each stop method resets its own Animator bool and both shared flags. That bool must match
    /// the one set when the attack began, otherwise the animation stays on while input unlocks.
    /// </summary>
    void PunchStop()
    {
        animator.SetBool("isPunch",false);
        isPress =false;
        GlobalConstant.isAttack = false;


    }
    void PunchStop2()
    {
        animator.SetBool("isPunch2", false);
        isPress = false;
        GlobalConstant.isAttack = false;


    }
    void KickStop()
    {
        animator.SetBool("isKick", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }
    void KickStop2()
    {
        animator.SetBool("isKick2", false);
        isPress = false;
        GlobalConstant.isAttack = false;
    }


    void kickSoundPlay()
    {
        // The clip array needs at least one entry, because Random.Range(0, 0) returns 0 and
        // indexing an empty array throws.
        source.PlayOneShot(kickSound[UnityEngine.Random.Range(0, kickSound.Length)]);
    }

     void PunchSoundPlay1()
    {
        source.PlayOneShot(punchSound[UnityEngine.Random.Range(0, punchSound.Length)],1f);
    }
    void PunchSoundPlay2()
    {
        source.PlayOneShot(punchSound[UnityEngine.Random.Range(0, punchSound.Length)],1f);
    }
}
