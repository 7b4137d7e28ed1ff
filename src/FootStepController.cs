/*
 * Tracks whether the character is standing in water. Entering a trigger tagged water sets the
 * shared GlobalConstant.isWalkOnWater, leaving it clears the flag, and Start resets it to false.
 */
using UnityEngine;

public class FootStepController : MonoBehaviour
{
    void Start()
    {

        GlobalConstant.isWalkOnWater = false;
    }


    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "water")
        {

            GlobalConstant.isWalkOnWater = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "water")
        {
           
            GlobalConstant.isWalkOnWater = false;
        }
    }
}
