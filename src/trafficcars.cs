/*
 * Takes a traffic car out of play when it hits this object and brings it back one second later,
 * restarting its spline movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class trafficcars : MonoBehaviour
{
    public GameObject car;
    // the cars waiting to come back, in the order they were hit
    Queue<GameObject> cars = new Queue<GameObject>();

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}
    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Cars") {
            // The colliding collider is a child; its parent is the car that carries SWS.splineMove
            // and is hidden here.
            car=collision.gameObject.transform.parent.gameObject;
            cars.Enqueue(car);
            collision.gameObject.transform.parent.gameObject.GetComponent<SWS.splineMove>().enabled=false;
            collision.gameObject.transform.parent.gameObject.SetActive(false);
            Invoke("wait",1f);
        }
    }
    void wait() {
        // Each hit schedules its own call, and each call takes the oldest queued car, so cars
        // return in the order they were hit.
        car = cars.Dequeue();
        car.GetComponent<SWS.splineMove>().StartMove();
        car.GetComponent<SWS.splineMove>().enabled=true;
        car.SetActive(true);
        print("ok");
    }
}
