/*
 * Acts as a one-shot checkpoint for the player. When entered, it shows one section and the next
 * point, hides another section, then deactivates itself.
 */
using UnityEngine;

public class SceneHandler : MonoBehaviour
{

    public GameObject activePart, deactivePart, nextPoint;
    AIVehicle aiVehicle;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        aiVehicle = other.gameObject.GetComponent<AIVehicle>();
        // The player is recognised either by tag or by an AIVehicle whose status is Player.
        if (other.gameObject.CompareTag("Player") || (aiVehicle != null && other.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player))
        {
            activePart.SetActive(true);
            deactivePart.SetActive(false);
            nextPoint.SetActive(true);
            // Deactivating this object stops the trigger firing again until something reactivates
            // it.
            this.gameObject.SetActive(false);

        }
    }
}
