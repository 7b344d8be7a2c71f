using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to convert the top-left and bottom-right positions into screen coordinates.
	/// </summary>
	
	public Camera sourceCamera;

	/// <summary>
	/// Transform specifying the top-left corner of the viewport rectangle.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Transform specifying the bottom-right corner of the viewport rectangle.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// The orthographic size to consider "full size".
	/// </summary>

	public float fullSize = 1f;
	
	Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null) 
			sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen points become a normalized viewport rect: corners at (100,500) and
				// (300,200) on an 800x600 screen give x 0.125, y 0.333, width 0.25, height 0.5.
				Rect rect = new Rect(
					tl.x / Screen.width,
					br.y / Screen.height,
					(br.x - tl.x) / Screen.width,
					(tl.y - br.y) / Screen.height);

				// Keeps world units per pixel equal to a full-screen camera of fullSize.
				float size = fullSize * rect.height;
				
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
