using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an enemy spawn point: the cover spots (tree variable "Cubes") that the enemies spawned here take.
/// Without an inspector list, the CubeControllers under the child "IdlePoints" are taken.
/// </summary>
public class SpawnPointCtrl : MonoBehaviour
{
	public List<GameObject> IdlePoints = new List<GameObject>();

	void Awake()
	{
		if (IdlePoints.Count == 0)
		{
			List<CubeController> cubes = new List<CubeController>();
			Util.StoreTransformsFromPath<CubeController>(transform, "IdlePoints", cubes);
			for (int i = 0; i < cubes.Count; i++)
			{
				IdlePoints.Add(cubes[i].gameObject);
			}
		}
	}
}
