// Stand-in for Unity 5's UnityEngine.NavMesh, NavMeshPath and NavMeshAgent over open ground: every point is walkable, so paths are straight lines.
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_corners = new Vector3[0];

        public Vector3[] corners
        {
            get { return (Vector3[])m_corners.Clone(); }
        }

        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

        public void ClearCorners()
        {
            m_corners = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }
    }

    public sealed class NavMesh
    {
        /// <summary>The built-in navigation layers in their order.</summary>
        static readonly string[] s_layers = { "Default", "Not Walkable", "Jump" };

        /// <summary>The layer's index, or -1 (every layer) for a name that is not one.</summary>
        public static int GetNavMeshLayerFromName(string layerName)
        {
            return System.Array.IndexOf(s_layers, layerName);
        }

        /// <summary>The straight path from source to target; false (and no corners) when the mask rules out walkable ground.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
        {
            path.ClearCorners();
            if ((passableMask & 1) == 0)
            {
                return false;
            }
            path.m_corners = new Vector3[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour, IFrameAdvanced
    {
        Vector3 m_destination;
        bool m_hasPath;
        bool m_stopped;

        public NavMeshAgent()
        {
            FrameComponents.Register(this);
        }

        void IFrameAdvanced.AdvanceFrame(float deltaTime, bool activeAndEnabled)
        {
            if (activeAndEnabled)
            {
                Advance(deltaTime);
            }
        }

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;

        public Vector3 destination
        {
            get { return m_destination; }
            set { SetDestination(value); }
        }

        public bool hasPath
        {
            get { return m_hasPath; }
        }

        public float remainingDistance
        {
            get { return m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        /// <summary>Moves toward the destination at speed, turning to face the way it goes, until within stoppingDistance.</summary>
        internal void Advance(float deltaTime)
        {
            if (!m_hasPath || m_stopped)
            {
                return;
            }
            Transform t = transform;
            Vector3 to = m_destination - t.position;
            float distance = to.magnitude;
            if (distance <= Mathf.Max(stoppingDistance, 0.0001f))
            {
                m_hasPath = false;
                return;
            }
            float step = Mathf.Min(speed * deltaTime, distance);
            if (updatePosition)
            {
                t.position = t.position + to / distance * step;
            }
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (updateRotation && flat.sqrMagnitude > 0f)
            {
                t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(flat), angularSpeed * deltaTime);
            }
        }
    }
}
