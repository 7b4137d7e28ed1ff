// Stand-in for the Unity engine: rigidbodies, colliders, collisions, joints and Physics.OverlapSphere (no simulation).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            // one physics step of the fixed time step
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1;
            // Unity applies added forces during the next physics step; this stub changes velocity
            // at once, scaling Force and Acceleration by one fixed time step.
            velocity += (mode == ForceMode.Force || mode == ForceMode.Impulse ? force / mass : force) * dt;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            Vector3 away = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(away * (explosionForce * (1 - distance / explosionRadius)));
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class CharacterJoint : Component
    {
    }

    public class Collision
    {
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }

        public Collision(Collider other)
        {
            collider = other;
            for (Transform t = other.transform; t != null && rigidbody == null; t = t.parent)
            {
                rigidbody = t.GetComponent<Rigidbody>();
            }
        }

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                // Unity tests collider shapes against the sphere; this stub measures only from
                // each object's transform position.
                if (!go.activeInHierarchy || Vector3.Distance(go.transform.position, position) > radius) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
