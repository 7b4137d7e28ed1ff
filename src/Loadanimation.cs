/*
 * Picks one cargo set from the current level and the stored cargo choice, then plays a timed
 * sequence. After 1.25 s it enables the Animator on slap. One second later it hands each cargo
 * piece to physics. After another 0.5 s it moves the pieces under TrailerObj and records how many
 * there are. After a final 0.75 s it swaps camer for controls and switches itself off. Each step
 * schedules the next by name through Invoke, so the strings must match the method names.
 */
using UnityEngine;

public class Loadanimation : MonoBehaviour
{
    public GameObject slap;
    public GameObject camer;
    public GameObject controls;
    public GameObject[] cargoitems;
    public GameObject cargoactive;
    void Start ()
    {
        // Levels form groups of three (0–2, 3–5 and so on), and the choice 1–3 picks within a
        // group, giving index 3 × group + choice − 1. For example, level 7 with choice 2 gives
        // cargoitems[7]. If no branch matches, cargoactive keeps its inspector value.
        if(GlobalConstant.currentLevel<=2) {
            if(GlobalConstant.cargoitems==1) {
                cargoactive=cargoitems[0];
            } else if(GlobalConstant.cargoitems==2) {
                cargoactive=cargoitems[1];

            } else if(GlobalConstant.cargoitems==3) {
                cargoactive=cargoitems[2];
            }
        } else if(GlobalConstant.currentLevel>=3&&GlobalConstant.currentLevel<=5) {
            if(GlobalConstant.cargoitems==1) {
                cargoactive=cargoitems[3];
            } else if(GlobalConstant.cargoitems==2) {
                cargoactive=cargoitems[4];

            } else if(GlobalConstant.cargoitems==3) {
                cargoactive=cargoitems[5];
            }
        } else if(GlobalConstant.currentLevel>=6&&GlobalConstant.currentLevel<=8) {
            if(GlobalConstant.cargoitems==1) {
                cargoactive=cargoitems[6];
            } else if(GlobalConstant.cargoitems==2) {
                cargoactive=cargoitems[7];

            } else if(GlobalConstant.cargoitems==3) {
                cargoactive=cargoitems[8];
            }
        } else if(GlobalConstant.currentLevel>=9&&GlobalConstant.currentLevel<=11) {
            if(GlobalConstant.cargoitems==1) {
                cargoactive=cargoitems[9];
            } else if(GlobalConstant.cargoitems==2) {
                cargoactive=cargoitems[10];

            } else if(GlobalConstant.cargoitems==3) {
                cargoactive=cargoitems[11];
            }
        } else if(GlobalConstant.currentLevel>=11&&GlobalConstant.currentLevel<=14) {
            if(GlobalConstant.cargoitems==1) {
                cargoactive=cargoitems[12];
            } else if(GlobalConstant.cargoitems==2) {
                cargoactive=cargoitems[13];

            } else if(GlobalConstant.cargoitems==3) {
                cargoactive=cargoitems[14];
            }
        }
         
            Invoke("wait",1.25f);
       
    }
    void Update ()
    {
	
	}
    void wait() {
        slap.GetComponent<Animator>().enabled=true;
        Invoke("wait1",1f);
    }
    void wait1() {
        // Clearing isKinematic lets the physics engine move each piece from here on.
        for(int a=0; a<cargoactive.GetComponent<objectsize>().size.Length; a++) {
            cargoactive.GetComponent<objectsize>().size[a].GetComponent<Rigidbody>().isKinematic=false;
        }
        Invoke("wait2",0.5f);
    }
    void wait2() {
        for(int a=0; a<cargoactive.GetComponent<objectsize>().size.Length; a++) {
            cargoactive.GetComponent<objectsize>().size[a].transform.parent=GameObject.Find("TrailerObj").transform;
        }
        // Publishes the number of pieces in the shared GlobalConstant state.
        GlobalConstant.totalcargoitems=cargoactive.GetComponent<objectsize>().size.Length;
        Debug.Log(GlobalConstant.totalcargoitems);
        Invoke("wait3",0.75f);
    }
    void wait3() {
        camer.SetActive(false);
        controls.SetActive(true);
        // Its own object is switched off only at the end, after the last scheduled step has run.
        gameObject.SetActive(false);
    }
}
