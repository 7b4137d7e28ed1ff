/*
 * Picks one cargo group for the current level and cargo count, then runs a timed chain. 1.25
 * seconds after Start the slap Animator is switched on, one second later every piece in the chosen
 * group's objectsize size array is handed to physics, and half a second after that the pieces are
 * reparented under TrailerObj. Each step schedules the next with Invoke, so the three steps run at
 * about 1.25, 2.25 and 2.75 seconds after Start.
 */
using UnityEngine;

public class ANIMATION : MonoBehaviour
{
    public GameObject slap;

    public GameObject camer;

    public GameObject controls;

    public GameObject[] cargoitems;

    /// <summary>
    /// Chosen in Start and read by wait1 and wait2; it must carry an objectsize component whose
    /// size entries each have a Rigidbody.
    /// </summary>
    public GameObject cargoactive;

    private void Start()
    {
        // Index is group * 3 + (cargoitems - 1), where the level groups are 0–2, 3–5, 6–8, 9–11
        // and 12–14. For example, level 7 with 2 items gives index 7. Other levels or counts leave
        // the inspector value.
        if (GlobalConstant.currentLevel <= 2)
        {
            if (GlobalConstant.cargoitems == 1)
            {
                this.cargoactive = this.cargoitems[0];
            }
            else if (GlobalConstant.cargoitems == 2)
            {
                this.cargoactive = this.cargoitems[1];
            }
            else if (GlobalConstant.cargoitems == 3)
            {
                this.cargoactive = this.cargoitems[2];
            }
        }
        else if (GlobalConstant.currentLevel >= 3 && GlobalConstant.currentLevel <= 5)
        {
            if (GlobalConstant.cargoitems == 1)
            {
                this.cargoactive = this.cargoitems[3];
            }
            else if (GlobalConstant.cargoitems == 2)
            {
                this.cargoactive = this.cargoitems[4];
            }
            else if (GlobalConstant.cargoitems == 3)
            {
                this.cargoactive = this.cargoitems[5];
            }
        }
        else if (GlobalConstant.currentLevel >= 6 && GlobalConstant.currentLevel <= 8)
        {
            if (GlobalConstant.cargoitems == 1)
            {
                this.cargoactive = this.cargoitems[6];
            }
            else if (GlobalConstant.cargoitems == 2)
            {
                this.cargoactive = this.cargoitems[7];
            }
            else if (GlobalConstant.cargoitems == 3)
            {
                this.cargoactive = this.cargoitems[8];
            }
        }
        else if (GlobalConstant.currentLevel >= 9 && GlobalConstant.currentLevel <= 11)
        {
            if (GlobalConstant.cargoitems == 1)
            {
                this.cargoactive = this.cargoitems[9];
            }
            else if (GlobalConstant.cargoitems == 2)
            {
                this.cargoactive = this.cargoitems[10];
            }
            else if (GlobalConstant.cargoitems == 3)
            {
                this.cargoactive = this.cargoitems[11];
            }
        }
        else if (GlobalConstant.currentLevel >= 11 && GlobalConstant.currentLevel <= 14)
        {
            if (GlobalConstant.cargoitems == 1)
            {
                this.cargoactive = this.cargoitems[12];
            }
            else if (GlobalConstant.cargoitems == 2)
            {
                this.cargoactive = this.cargoitems[13];
            }
            else if (GlobalConstant.cargoitems == 3)
            {
                this.cargoactive = this.cargoitems[14];
            }
        }
        // Invoke takes the method name as a string, so renaming wait, wait1 or wait2 breaks the
        // chain without any compile error.
        Invoke("wait", 1.25f);
    }

    private void Update()
    {
    }

    private void wait()
    {
        // The Animator stays off until here, so its animation starts only after the 1.25 second
        // delay.
        this.slap.GetComponent<Animator>().enabled = true;
        Invoke("wait1", 1f);
    }

    private void wait1()
    {
        for (int i = 0; i < this.cargoactive.GetComponent<objectsize>().size.Length; i++)
        {
            // Clearing isKinematic lets gravity and collisions move each piece instead of holding
            // it in place.
            this.cargoactive.GetComponent<objectsize>().size[i].GetComponent<Rigidbody>().isKinematic = false;
        }
        Invoke("wait2", 0.5f);
    }

    private void wait2()
    {
        for (int i = 0; i < this.cargoactive.GetComponent<objectsize>().size.Length; i++)
        {
            // Parenting each piece to the scene object named TrailerObj makes it follow that
            // object's movement; Find runs once per piece and needs that object to be active in
            // the scene.
            this.cargoactive.GetComponent<objectsize>().size[i].transform.parent = GameObject.Find("TrailerObj").transform;
        }
    }
}
