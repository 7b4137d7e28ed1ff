/*
 * Slides a shutter between two marker transforms. While a collider tagged vehicle_collider stays
 * in the trigger, the shutter eases toward EndPosition. After anything leaves the trigger, Update
 * eases it back toward startPosition until it arrives, then stops.
 */
using UnityEngine;

public class ShutterController : MonoBehaviour
{
    public Transform shutter;
    public Transform startPosition;
    public Transform EndPosition;
    public float speed;
    bool isClose;
    // Use this for initialization
    void Start()
    {
        isClose = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "vehicle_collider")
        {
            isClose = false;
            if (shutter.transform.position != EndPosition.transform.position)
            {
                shutter.transform.position = Vector3.Lerp(shutter.transform.position, EndPosition.transform.position, speed * Time.deltaTime);
            }
        }

    }

    private void OnTriggerExit(Collider other)
    {
        // This fires for any collider, not only the vehicle, but the next OnTriggerStay from a
        // vehicle clears the flag again.
        isClose = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isClose)
        {
            if (shutter.transform.position != startPosition.transform.position)
            {
                shutter.transform.position = Vector3.Lerp(shutter.transform.position, startPosition.transform.position, speed * Time.deltaTime);
            }
            else
            {
                isClose = false;
            }


        }

    }

}
