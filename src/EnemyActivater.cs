/*
 * Activates a preset group of AI enemies when the player reaches this trigger. On entry by a
 * Player-tagged collider, or by a Vehicle-tagged one whose AIVehicle is player-controlled, every
 * AICharacterControl in nearObjController gets activeEnemy set to true. A trigger collider on this
 * GameObject is needed for OnTriggerEnter to fire, and this class only ever sets the flag.
 */
using UnityEngine;

public class EnemyActivater : MonoBehaviour
{

    public System.Collections.Generic.List<AICharacterControl> nearObjController = new System.Collections.Generic.List<AICharacterControl>();

    public float raduis = 3f;

    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (nearObjController.Count > 0)
        {
            if (other.gameObject.tag == "Vehicle")
            {
               
                AIVehicle vehicle = other.GetComponent<AIVehicle>();
                // Vehicles driven by AI do nothing here; only VehicleStatus.Player counts.
                if (vehicle != null && vehicle.vehicleStatus == VehicleStatus.Player)
                {
                    for (int i = 0; i <= nearObjController.Count - 1; i++)
                    {
                        nearObjController[i].activeEnemy = true;
                    }
                }
            }
            if(other.gameObject.tag == "Player")
            {
                for (int i = 0; i <= nearObjController.Count - 1; i++)
                {
                    nearObjController[i].activeEnemy = true;
                }
            }
            

        }
    }
}
