/*
 * Plays a short end-of-ramp camera shot. Start shows camera1, then after a delay MainCameraOn
 * re-enables the main camera held by megaRampFinished, sets its VehicleCamera distance to 4.75 and
 * height to 2.75, and hides both shot cameras.
 */
using UnityEngine;

public class EndCamera : MonoBehaviour {

    public Transform target;

    public Camera mainCamera;

    public GameObject camera1;

    public GameObject camera2;

    public MegaRampFinishedPoint megaRampFinished;

    void Start()
    {

        camera1.SetActive(true);
        // For rampNum 1 or 2 the shot lasts 1.5 s, and for every other value it lasts 3 s.
        if (GlobalConstant.rampNum == 2 || GlobalConstant.rampNum ==1)
        {
           
            Invoke("MainCameraOn", 1.5f);
        }
        else
        {
            Invoke("MainCameraOn", 3.0f);
        }
    }
    void Camera2On()
    {
        camera2.SetActive(true);
       camera1.SetActive(false);
        Invoke("MainCameraOn", 1f);
    }
    void MainCameraOn()
    {
        Debug.Log("end camer");
        megaRampFinished.mainCamera.enabled = true;
        megaRampFinished.mainCamera.GetComponent<VehicleCamera>().distance= 4.75f;
        megaRampFinished.mainCamera.GetComponent<VehicleCamera>().height = 2.75f;
        camera2.SetActive(false);
        camera1.SetActive(false);
    }
   

}
