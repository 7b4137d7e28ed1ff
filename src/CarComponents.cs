/*
 * Holds per-car values: the view camera's distance, height and angle, a weapon-box object, and the
 * second door, seat and handle transforms.
 */
using UnityEngine;

public class CarComponents : MonoBehaviour
{
    [System.Serializable]
    public class CameraViewSetting
    {
        public float distance;
        public float height;
        public float Angle;
    }
    public CameraViewSetting cameraViewSetting;

    public GameObject weaponBoxes;

    // passenger door, seat and handle
    public Transform door2nd;
    public Transform sitPoint2;
    public Transform handleTrigger2;
}
