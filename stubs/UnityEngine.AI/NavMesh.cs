// Stand-in for UnityEngine.AI: a NavMeshAgent that walks its transform in a straight line toward its
// destination at `speed` once a frame while it is enabled, and NavMesh.SamplePosition. No mesh is baked
// here, so every point counts as walkable.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The whole world is walkable, so the nearest point on the mesh is the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = 1, hit = true };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasTarget, stopped;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => hasTarget ? target : transform.position; set => SetDestination(value); }
        public bool isStopped { get => stopped; set { stopped = value; if (value) velocity = Vector3.zero; } }
        public bool hasPath => hasTarget;
        public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 point)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            target = point;
            hasTarget = true;
            return true;
        }

        public void ResetPath()
        {
            hasTarget = false;
            velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        internal override void OnEnabledMessage() => EngineLoop.FrameHook += Advance;
        internal override void OnDisabledMessage()
        {
            EngineLoop.FrameHook -= Advance;
            ResetPath();
        }

        // Walks up to speed * deltaTime toward the destination, stopping stoppingDistance short of it.
        private void Advance(float deltaTime, float unscaledDeltaTime)
        {
            if (isDestroyed || !hasTarget || stopped || deltaTime <= 0f) return;
            Vector3 to = target - transform.position;
            float step = Mathf.Min(speed * deltaTime, to.magnitude - stoppingDistance);
            if (step <= 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = to.normalized;
            transform.position += direction * step;
            velocity = direction * (step / deltaTime);
            var flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
