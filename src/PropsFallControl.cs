/*
 * Gives a Props-tagged object entering this trigger a Rigidbody so that it falls, then destroys it
 * five seconds later.
 */
using UnityEngine;

public class PropsFallControl : MonoBehaviour
{
    public string PorpsTag = "Props";

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag(PorpsTag))
        {
            collision.gameObject.AddComponent<Rigidbody>();
            Destroy(collision.gameObject, 5);

        }
    }

}
