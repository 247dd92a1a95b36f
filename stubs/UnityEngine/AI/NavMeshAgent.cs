// Stand-in for the Unity engine: NavMeshAgent (moves its transform straight toward the destination each frame, stopping within stoppingDistance)
using System;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour, ITick
    {
        [NonSerialized] Vector3 m_destination;
        [NonSerialized] bool m_hasPath;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        /// <summary>
        /// Always false in this stub; in Unity it is true while a path is still being computed.
        /// </summary>
        public bool pathPending => false;
        public bool isOnNavMesh => m_live;
        public Vector3 destination { get => m_destination; set => SetDestination(value); }
        public float remainingDistance => m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!m_live) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_destination = target; m_hasPath = true; return true;
        }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        void ITick.Tick()
        {
            float dt = Time.deltaTime;
            if (!m_hasPath || isStopped || !updatePosition || dt <= 0f || !(speed > 0f) || float.IsInfinity(speed)) return;
            if (Vector3.Distance(transform.position, m_destination) <= stoppingDistance) return;
            Vector3 from = transform.position, to = Vector3.MoveTowards(from, m_destination, speed * dt);
            transform.position = to;
            Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
