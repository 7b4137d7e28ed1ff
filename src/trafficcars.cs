using UnityEngine;

public class trafficcars : MonoBehaviour
{
    public GameObject car;

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}
    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Cars") {
            car=collision.gameObject.transform.parent.gameObject;
            collision.gameObject.transform.parent.gameObject.GetComponent<SWS.splineMove>().enabled=false;
            collision.gameObject.transform.parent.gameObject.SetActive(false);
            Invoke("wait",1f);
        }
    }
    void wait() {
        car.GetComponent<SWS.splineMove>().StartMove();
        car.GetComponent<SWS.splineMove>().enabled=true;
        car.SetActive(true);
        print("ok");
    }
}
