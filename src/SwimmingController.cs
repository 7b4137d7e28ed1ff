/*
 * Handles the player in water. While the player stays in a trigger tagged pool with non-negative
 * health, gravity is off, the body is pinned at height upRange, the swim animation plays and
 * health drains. Leaving the pool undoes all of this. Update moves the swimmer forward by the
 * vertical input of the active control mode. The global isSwmming flag mirrors this state for
 * other scripts.
 */
using UnityEngine;

public class SwimmingController : MonoBehaviour
{
    public Animator animator;
    public float upRange = 18;
    public float force = 10;
    private bool isSwimming;
    private bool defaultFog;
    private Color defaultFogColor;
    private float defaultFogDensity;
    private Material defaultSkybox;
    public Material noSkybox;
    public AudioSource audioSource;
    StatusInGame status;
    bool isRun;
    public bool isOnSurface;
    float translation;

    private void Awake()
    {
        GlobalConstant.isSwmming = false;
        defaultFog = RenderSettings.fog;

        defaultFog = false;

    }
    public void SwimngOnVehicle()
    {
        animator.SetBool("isSwimming", true);

        GetComponent<HeadLookController>().enabled = false;
        isSwimming = true;
        GlobalConstant.isSwmming = true;

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "pool" && GlobalConstant.playerHealth >= 0)
        {
            // The IsInvoking guard stops repeated stay callbacks from stacking schedules. The
            // first drop comes after 0.2 s and then ten per second, so health falls from 100 to 0
            // in about 10 s.
            if (!IsInvoking("DecreaseHp")) InvokeRepeating("DecreaseHp", 0.2f, 0.1f);
            animator.SetBool("isSwimming", true);

            Rigidbody rb = GetComponent<Rigidbody>();
            GetComponent<HeadLookController>().enabled = false;
            rb.useGravity = false;

            isSwimming = true;
            GlobalConstant.isSwmming = true;
            Vector3 position = transform.position;
            if (position.y != upRange)
            {
                position.y = upRange;
            }
            transform.position = position;

        }
        else
        {
            // Any other collider staying in a trigger restores gravity and cancels every invoke on
            // this component, which also stops the drain.
            Rigidbody rb = GetComponent<Rigidbody>();

            rb.useGravity = true;
            CancelInvoke();
        }

    }

    void DecreaseHp()
    {
        GlobalConstant.playerHealth--;
    }

    void GameOver()
    {
        GlobalConstant.isGameOver = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "pool")
        {
            isSwimming = false;
            CancelInvoke();
            animator.SetBool("isSwimming", false);
            GetComponent<Rigidbody>().useGravity = true;

            GlobalConstant.isSwmming = false;
            GetComponent<HeadLookController>().enabled = true;

        }
    }

    void Update()
    {
        if (isSwimming)
        {
            if (GameControl.manager.controlMode == ControlMode.simple)
            {
                // Input is scaled by 0.2, so full forward moves 0.2 units a frame along local z.
                // In any other control mode, translation keeps its last value.
                translation = Input.GetAxis("Vertical") * .2f;
            }
            if (GameControl.manager.controlMode == ControlMode.touch)
            {
                translation = CFInput.GetAxis("Vertical") * .2f;
            }


            transform.Translate(0, 0, translation);

        }


    }
}
