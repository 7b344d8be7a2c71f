// Stand-in for Unity's Camera: draws nothing; projects points with the real pinhole (or orthographic) maths on the fixed Screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float near = 0.3f;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged "MainCamera", as in Unity.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float PixelWidth { get { return rect.width * Screen.width; } }
		float PixelHeight { get { return rect.height * Screen.height; } }
		// Half the view's extent at distance 1 (perspective) or in world units (orthographic), vertically.
		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = PixelWidth / PixelHeight;
			float depth = Mathf.Abs(p.z) < 1E-05f ? 1E-05f : p.z;
			float h = HalfHeight(depth);
			float nx = p.x / (h * aspect), ny = p.y / h;
			return new Vector3(rect.x * Screen.width + (nx + 1f) * 0.5f * PixelWidth, rect.y * Screen.height + (ny + 1f) * 0.5f * PixelHeight, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = (position.x - rect.x * Screen.width) / PixelWidth * 2f - 1f;
			float ny = (position.y - rect.y * Screen.height) / PixelHeight * 2f - 1f;
			float h = HalfHeight(position.z);
			Vector3 p = new Vector3(nx * h * PixelWidth / PixelHeight, ny * h, position.z);
			return transform.position + transform.rotation * p;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 from = ScreenToWorldPoint(new Vector3(position.x, position.y, near));
			Vector3 to = ScreenToWorldPoint(new Vector3(position.x, position.y, near + 1f));
			return new Ray(from, to - from);
		}
	}
}
