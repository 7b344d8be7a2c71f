// Stand-in for Unity's physics (Collider, Rigidbody, Physics queries, Ray, RaycastHit, Collision, LayerMask): plain state; nothing collides, queries hit nothing.
namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse = 1,
		VelocityChange = 2
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal override bool IsEnabled { get { return enabled; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float drag;

		// Mass 1: an impulse or velocity change adds to the velocity and does nothing else (no body moves).
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += force;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public struct LayerMask
	{
		public int value { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
	}
}
