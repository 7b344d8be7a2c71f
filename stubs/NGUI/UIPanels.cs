// Stand-in for NGUI's UIPanel, UIScrollView, UIRoot, UICamera, UIGrid, UISlider (outside library, replacement written from their callers).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public Vector2 clipOffset;
	public Vector4 baseClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public void SetRect(float x, float y, float width, float height)
	{
		int w = Mathf.Max(2, (Mathf.FloorToInt(width + 0.5f) >> 1) << 1);
		int h = Mathf.Max(2, (Mathf.FloorToInt(height + 0.5f) >> 1) << 1);
		baseClipRegion = new Vector4(Mathf.Floor(x + 0.5f), Mathf.Floor(y + 0.5f), w, h);
	}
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
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		return list;
	}

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	// Lays the children out cell by cell, in child order, wrapping after maxPerLine.
	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
