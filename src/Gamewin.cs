/*
 * On entering a trigger tagged "win", hides that object, makes this Rigidbody kinematic and sets
 * the shared success flag.
 */
using UnityEngine;

public class Gamewin : MonoBehaviour
{
	void Start () {
	
	}
    void Update () {
	
	}
    void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag=="win") {
            other.gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody>().isKinematic=true;
            GlobalConstant.isGameSuccess=true;
        }
    }

}
