// Stand-in for Unity's NavMeshAgent: no navmesh and no path finding. The agent walks in a straight line
// over the ground plane (x/z; its height stays) toward its destination at speed per second, until within
// stoppingDistance, unless stopped or disabled, and turns its transform to face the way it goes.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance, radius = 0.5f;
		public bool isStopped;
		bool hasDestination;
		Vector3 target;

		public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
		public Vector3 destination { get => hasDestination ? target : transform.position; set => SetDestination(value); }

		public bool SetDestination(Vector3 target)
		{
			if (!isOnNavMesh)
			{
				Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
				return false;
			}
			this.target = target;
			hasDestination = true;
			return true;
		}

		[System.Obsolete("Set isStopped to true instead.")]
		public void Stop() => isStopped = true;

		protected internal override void EngineTick(float dt)
		{
			if (!hasDestination || isStopped) return;
			Vector3 pos = transform.position;
			Vector3 way = new Vector3(target.x - pos.x, 0f, target.z - pos.z);
			float dist = way.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f || speed <= 0f) return;
			Vector3 step = way / dist * Mathf.Min(speed * dt, dist);
			transform.LookAt(pos + way);
			transform.position = pos + step;
		}
	}
}
