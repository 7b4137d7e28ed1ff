/*
 * Every 0.2 seconds this scans for AICharacterControl components within radius of areaCenterPoint,
 * and calls RunOnFire on each enabled one while the global flag runOnFire or policeManActive is
 * set. A pass that finds characters clears the flag, so each one acts as a one-shot trigger. A
 * pass that finds none leaves the flag set for a later scan.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class NearObjectController : MonoBehaviour
{
    Collider[] objects;
    StatusInGame status;
    public Transform areaCenterPoint;
    public List<AICharacterControl> nearObjects = new List<AICharacterControl>();
    public float radius = 30f;
    void Start()
    {
        // Only runOnFire is cleared here; policeManActive keeps whatever value it already had.
        GlobalConstant.runOnFire = false;
        StartCoroutine(FindNearestObject());
    }
    public IEnumerator FindNearestObject()
    {

        while (true)
        {

            objects = Physics.OverlapSphere(areaCenterPoint.transform.position, radius);
            // This keeps only colliders that carry an AICharacterControl, so a character with
            // several colliders in range appears once per collider.
            nearObjects = objects.Where(e => e.GetComponent<AICharacterControl>() != null).Select(d => d.GetComponent<AICharacterControl>()).ToList();
            nearObjects = nearObjects.Where(d => d != null).ToList();
            if (nearObjects.Count > 0)
            {
                if (GlobalConstant.runOnFire)
                {
                    IsFire();
                }
                // If both flags are set, IsFire has already removed every enabled character, so
                // this call finds none but still clears its flag.
                if (GlobalConstant.policeManActive)
                {
                    PoliceManFire();
                }
            }
            yield return new WaitForSeconds(0.2f);
        }

    }
    public void IsFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                // Stepping i back keeps the element that shifted into slot i from being skipped;
                // disabled entries stay in the list.
                nearObjects.RemoveAt(i);
                i--;
            }
        }
        GlobalConstant.runOnFire = false;
    }
    public void PoliceManFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
                i--;
            }
        }
        GlobalConstant.policeManActive = false;
    }
    public enum CharacterAction
    {
        Fighter,
        Runner,
        Shooter,
        PoliceManStatic,
        PoliceMan,
        Other
    };
}
