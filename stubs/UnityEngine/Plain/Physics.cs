// Stand-in for Unity's physics (Collider, Rigidbody, Physics queries, Ray, RaycastHit, Collision, LayerMask): no
// simulation; a query tests the enabled box colliders' own shapes in world space, nearest first.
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

		// Where a ray (in world space) enters the shape, at a distance along it; false when it misses.
		internal virtual bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0f;
			return false;
		}

		internal virtual Vector3 ClosestPoint(Vector3 point) { return transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box's frame: the transform's rotation, with the centre and the extents scaled as the transform scales.
		Vector3 ToBox(Vector3 point) { return Quaternion.Inverse(transform.rotation) * (point - transform.TransformPoint(center)); }
		Vector3 HalfSize { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }

		// The slab test in the box's frame.
		internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 o = ToBox(origin), d = Quaternion.Inverse(transform.rotation) * direction, h = HalfSize;
			float near = 0f, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
				if (Mathf.Abs(di) < 1E-08f)
				{
					if (oi < -hi || oi > hi) { distance = 0f; return false; }
					continue;
				}
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 p = ToBox(point), h = HalfSize;
			p = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
			return transform.TransformPoint(center) + transform.rotation * p;
		}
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
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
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
		// Every layer but "Ignore Raycast" (2), as Unity's default.
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(start, (end - start).normalized, Vector3.Distance(start, end), layerMask, out hitInfo);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			System.Collections.Generic.List<Collider> list = new System.Collections.Generic.List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled && InMask(c, layerMask) && Vector3.Distance(c.ClosestPoint(position), position) <= radius) list.Add(c);
			}
			return list.ToArray();
		}

		// The nearest enabled collider of the mask that the ray enters within maxDistance.
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				if (c.enabled && InMask(c, layerMask) && direction != Vector3.zero && c.Intersect(origin, direction, out d) && d <= best)
				{
					best = d;
					hitInfo.collider = c;
					hitInfo.point = origin + direction * d;
				}
			}
			return hitInfo.collider != null;
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }
	}
}
