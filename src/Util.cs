using System.Collections.Generic;
using UnityEngine;

/// <summary> Collects scene points under a path of the root (the root itself for an empty path). </summary>
public static class Util
{
	static Transform Under(Transform root, string path)
	{
		return string.IsNullOrEmpty(path) ? root : root.Find(path);
	}

	/// <summary> The T of every direct child of root/path that has one. </summary>
	public static void StoreTransformsFromPath<T>(Transform root, string path, List<T> list) where T : Component
	{
		Transform parent = Under(root, path);
		if (parent == null)
			return;
		for (int i = 0; i < parent.childCount; i++)
		{
			T t = parent.GetChild(i).GetComponent<T>();
			if (t != null)
				list.Add(t);
		}
	}

	/// <summary> Every object named childName anywhere below root/path. </summary>
	public static void StoreTransformsFromPath(Transform root, string path, string childName, List<Transform> list)
	{
		Transform parent = Under(root, path);
		if (parent == null)
			return;
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == childName)
				list.Add(child);
			StoreTransformsFromPath(child, string.Empty, childName, list);
		}
	}
}
