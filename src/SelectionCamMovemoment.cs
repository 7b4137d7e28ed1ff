/*
 * Spins this object around vehicleRoot each frame by a smoothed angle x. One-finger drags steer
 * the spin, and otherwise it eases toward a slow idle spin. The main camera's field of view
 * narrows toward 50 while dragging and widens toward 60 otherwise.
 */
using UnityEngine;

public class SelectionCamMovemoment : MonoBehaviour
{

    public Transform vehicleRoot;
    int uiChildCount;
    public float zoomValue;


    float x, y;
    public float cameraRotateSpeed = 5;


    void Update()
    {

        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {

                    // The drag delta is clamped to ±2 before scaling, so with speed 5 the target
                    // step is at most 10 degrees a frame.
                    x = Mathf.Lerp(x, Mathf.Clamp(Input.GetTouch(0).deltaPosition.x, -2, 2) * cameraRotateSpeed, Time.deltaTime * 3);
                    Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 50, 60);
                    Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50, Time.deltaTime);

                }
            }
            else
            {
                x = Mathf.Lerp(x, 1 * .02f * cameraRotateSpeed, Time.deltaTime * 3);
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime);
            }
        }
        transform.RotateAround(vehicleRoot.position, Vector3.up, x);
    }


}
