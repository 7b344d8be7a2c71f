// Stand-in for NGUI's NGUITools (outside library, replacement written from its callers): AddChild instantiates a prefab under a parent.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// Component lookups that never add one (GetComponent adds on placeholder objects).
	internal static T FindOn<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	internal static T FindBelow<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponentsInChildren<T>(true);
		return all.Length > 0 ? all[0] : null;
	}
}
