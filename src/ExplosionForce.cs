/*
 * On Start, and only once, pushes every Rigidbody that overlaps a sphere of radius away from this
 * object's position with power, and lifts it with an upwards modifier of 3.
 */
using UnityEngine;

public class ExplosionForce : MonoBehaviour
{
    public float radius = 5.0f;
    public float power = 10.0f;
    void Start()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
        }
    }

   
}
