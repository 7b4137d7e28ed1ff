using UnityEngine;

public class hittraffic : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
	
	}
    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Cars") {
            Invoke("ok",1.5f);

        }
    }
    void ok() {
        Debug.Log("aya");
        GlobalConstant.isGameOver=true;
    }

}
