// Stand-in for the Unity engine: the navigation agent and NavMesh queries (a flat mesh on the ground plane y = 0, straight paths).
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        public Vector3 desiredVelocity
        {
            get { return hasPath && !isStopped && remainingDistance > stoppingDistance ? (destination - transform.position).normalized * speed : Vector3.zero; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasPath = false;
            return true;
        }

        internal override void Tick(float dt)
        {
            // whole steps until it stands within the stopping distance, as the engine's agent stops
            if (enabled && desiredVelocity != Vector3.zero)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
            }
        }
    }
}
