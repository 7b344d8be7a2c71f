// Stand-in for NGUI's UIPanel, UIScrollView, UIRoot, UICamera, UIGrid, UISlider (outside library, replacement written from their callers).
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// Nothing is drawn or clipped: the clip rect is not kept.
	public void SetRect(float x, float y, float width, float height) { }
}

public class UIScrollView : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public bool fitWidth = false;
	public bool fitHeight = true;

	// Height of the virtual UI screen in UI units (the constrained scaling style).
	public int activeHeight
	{
		get
		{
			if (Screen.width <= 0 || Screen.height <= 0 || manualHeight <= 0) return manualHeight;
			float aspect = (float)Screen.width / Screen.height;
			float initialAspect = (float)manualWidth / manualHeight;
			if (fitWidth && fitHeight) return aspect > initialAspect ? manualHeight : Mathf.RoundToInt(manualWidth / aspect);
			if (fitWidth) return Mathf.RoundToInt(manualWidth / aspect);
			if (fitHeight) return manualHeight;
			return aspect > initialAspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
		}
	}
}

public class UICamera : MonoBehaviour
{
	static UICamera mLast;

	// Not NGUI: with UIButton/UITweener/UIEventTrigger.current, nothing current, as at process start (EngineHost.Reset).
	internal static void ResetStatics()
	{
		mLast = null;
		UIButton.current = null;
		UITweener.current = null;
		UIEventTrigger.current = null;
	}

	// The camera of the UI camera last enabled; the main camera when there is none.
	public static Camera currentCamera
	{
		get
		{
			if (mLast != null)
			{
				Camera cam = mLast.GetComponent<Camera>();
				if (cam != null) return cam;
			}
			return Camera.main;
		}
	}

	void OnEnable() { mLast = this; }
}

public class UIGrid : MonoBehaviour
{
	void Start() { Reposition(); }

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	// Lays the active children out in one row, in child order (NGUI's defaults: horizontal, no wrapping, 200-unit cells).
	public void Reposition()
	{
		const float cellWidth = 200f;
		int x = 0;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			c.localPosition = new Vector3(cellWidth * x++, 0f, c.localPosition.z);
		}
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
