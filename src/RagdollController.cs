/*
 * Turns a character into a physics ragdoll when a vehicle hits it. The character is detached from
 * its parent and its animator is stopped. Every Rigidbody under playerRoot becomes non-kinematic
 * and every Collider under it is enabled.
 */
using System;
using UnityEngine;

public class RagdollController : MonoBehaviour
{


    public Transform playerRoot;
    public Animator animator;
    public string tagObj = "vehicle_collider";

    void OnCollisionEnter(Collision collision)
    {
        try
        {
            if (collision.collider.CompareTag("Vehicle") || collision.collider.CompareTag("vehicle_collider"))
            {
               
                // The object is unparented first so that the ragdoll is no longer carried along by
                // the parent's transform.
                transform.parent = null;
                DisableRagdoll(true);
            }

        }
        catch (Exception e)
        {
            // Any exception from the collision handling is logged by message only, and the physics
            // callback carries on.
            Debug.LogError(e.Message);
        }

    }

    /// <summary>
    /// With active true, physics drives the bodies: animator off, Rigidbodies non-kinematic,
    /// colliders on. The animator is switched off whatever the argument is.
    /// </summary>
    void DisableRagdoll(bool active)
    {
        animator.enabled = false;
        Component[] ragdoll = playerRoot.GetComponentsInChildren(typeof(Rigidbody));
        Component[] colliders = playerRoot.GetComponentsInChildren(typeof(Collider));
        foreach (Rigidbody ragdol in ragdoll)
        {

            ragdol.isKinematic = !active;

        }
        foreach (Collider col in colliders)
        {

            col.enabled = active;

        }


    }
}
