using UnityEngine;

public class SignIndication : MonoBehaviour
{
    public AIVehicle aiVehicel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (aiVehicel.vehicleStatus == VehicleStatus.Player)
        {
            Destroy(gameObject);
        }
    }
}
