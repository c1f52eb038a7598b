// Stands in for Unity's engine (see README.md): the navigation agent, written from the scripts'
// calls. There is no navigation mesh: the agent walks straight to its destination.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public struct OffMeshLinkData
    {
        public Vector3 endPos { get; internal set; }
    }

    /// <summary>
    /// While enabled it moves its transform straight towards destination at speed, in scaled time,
    /// and stands once it is within stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public float baseOffset { get; set; }
        public bool hasPath { get; private set; }
        /// <summary>
        /// Always false in this stub, where the destination is reached by a straight line at once;
        /// in Unity it is true while a path is still being computed.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool isPathStale { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return hasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid; } }
        public Vector3 desiredVelocity { get; private set; }
        public Vector3 velocity { get; set; }
        public OffMeshLinkData currentOffMeshLinkData { get; private set; }

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set
            {
                target = value;
                hasPath = true;
            }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public void CompleteOffMeshLink()
        {
            currentOffMeshLinkData = new OffMeshLinkData();
        }

        internal override void Advance()
        {
            if (!hasPath)
            {
                return;
            }
            Vector3 way = target - transform.position;
            float distance = way.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f)
            {
                desiredVelocity = Vector3.zero;
                velocity = Vector3.zero;
                return;
            }
            Vector3 heading = way / distance;
            // Full speed from the first frame, straight to the target, unlike Unity's agent, which
            // accelerates and follows the navigation mesh.
            float step = Mathf.Min(speed * Time.deltaTime, distance);
            transform.position = transform.position + heading * step;
            desiredVelocity = heading * speed;
            velocity = Time.deltaTime > 0f ? heading * (step / Time.deltaTime) : Vector3.zero;
            if (updateRotation && step > 0f && (heading.x != 0f || heading.z != 0f))
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(heading.x, 0f, heading.z));
            }
        }
    }
}
