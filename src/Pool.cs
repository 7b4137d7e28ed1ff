/*
 * Acts as a lethal trigger zone. A vehicle-tagged collider entering it marks the player dead,
 * counts one death toward an achievement and sets the shared game-over flag. A Player-tagged
 * collider only sets game over.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
    private bool defaultFog;
    private Color defaultFogColor;
    private float defaultFogDensity;
    private Material defaultSkybox;
  
   
    public Material noSkybox;
    private bool check;
    private BikeAnimation bikeani;
    void Awake()
    {
        // Awake clears the local guard and the shared playerdie flag, so each loaded instance
        // starts from a live state.
        check = false;
        defaultFog = RenderSettings.fog;      
        GlobalConstant.playerdie = false;

    }

    AIVehicle aiVehicle;
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Vehicle" || other.gameObject.tag == "P_Vehicle" || other.gameObject.tag == "vehicle_collider")
        {
            // The guard makes the death, the achievement increment and game over happen at most
            // once per instance, even when several vehicle colliders enter the trigger.
            if (check != true)
            {
                GlobalConstant.playerdie = true;
                check = true;
                AchievementUpdater.Instance.Add("DIE 10 TIME", 1);
                GameOver();
                aiVehicle = other.gameObject.GetComponent<AIVehicle>();
                if (aiVehicle != null)
                {
                    if (aiVehicle.vehicleStatus == VehicleStatus.Player)
                    {
                    }
                }
            }          
            
        
        }
        // This path ends the game without setting playerdie or counting a death.
        if (other.gameObject.tag == "Player")
        {
            GlobalConstant.isGameOver = true;
        }
    }


    void GameOver()
    {


        GlobalConstant.isGameOver = true;
        
    }

 
}
