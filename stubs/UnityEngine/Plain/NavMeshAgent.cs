// Stand-in for Unity 5's UnityEngine.NavMeshAgent: no navmesh; the agent walks straight to its destination at its speed each frame.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 destination;
		bool hasPath, stopped;

		public bool pathPending { get { return false; } }

		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

		// The velocity the agent wants: toward the destination at full speed until within stoppingDistance.
		public Vector3 desiredVelocity
		{
			get
			{
				if (!hasPath || stopped || remainingDistance <= stoppingDistance) return Vector3.zero;
				return (destination - transform.position).normalized * speed;
			}
		}

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void ResetPath() { hasPath = false; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		void Update()
		{
			Vector3 v = desiredVelocity;
			if (v == Vector3.zero) return;
			float step = Mathf.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance);
			transform.position += v.normalized * step;
		}
	}
}
