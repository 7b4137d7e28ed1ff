/*
 * Makes this object face the main player and fire its first weapon when the player is within
 * range. The check runs only every third frame. Targeting stops once the global game-over flag is
 * set.
 */
using UnityEngine;

public class PoliceManHandlerInCar : MonoBehaviour
{
    public Transform target = null;
    public HWRWeaponSystem.WeaponController weaponController;

    float dist;
    public float attackDistance = 10f;
    private float interval = 3.0f;
    // Use this for initialization
    void Start()
    {
        // The target is read from the GameController singleton, so that instance must already
        // exist when Start runs.
        target = GameController.Instance.MainPlayer;
    }
  
    void Update()
    {
        if (GlobalConstant.isGameOver)
            return;

        // frameCount modulo 3.0 is zero only on frames 3, 6, 9 and so on, so distance, firing and
        // turning all run at a third of the frame rate.
        if (Time.frameCount % interval == 0)
        {

            dist = Vector3.Distance(transform.position, target.transform.position);

            if (dist <= attackDistance)
            {
                if (weaponController != null)
                {
                    weaponController.LaunchWeapon(0);
                   
                }

                transform.rotation = Quaternion.LookRotation(target.transform.position - transform.position);
                // This keeps only the yaw from the look rotation, so the object turns to face the
                // target but never tilts up or down.
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);

            }
        }

    }


}
