using PathologicalGames;
using UnityEngine;

/// <summary>
/// Makes and removes scene objects: through the "Objects" pool when the scene has one, else by
/// Instantiate and Destroy.
/// </summary>
public static class Spawner
{
	private static readonly string[] PoolNames = { "Objects", "Avatars", "Particles" };

	public static GameObject Spawn(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (prefab == null)
		{
			return null;
		}
		if (PoolManager.Pools.ContainsKey(PoolNames[0]) && PoolManager.Pools[PoolNames[0]].isActiveAndEnabled)
		{
			return PoolManager.Pools[PoolNames[0]].Spawn(prefab.transform, position, rotation).gameObject;
		}
		return (GameObject)Object.Instantiate(prefab, position, rotation);
	}

	/// <summary> With despawn set, an object that a pool spawned goes back to it; anything else is destroyed. </summary>
	public static void Destroy(GameObject go, bool despawn)
	{
		if (go == null)
		{
			return;
		}
		if (despawn)
		{
			for (int i = 0; i < PoolNames.Length; i++)
			{
				if (PoolManager.Pools.ContainsKey(PoolNames[i]) && PoolManager.Pools[PoolNames[i]].IsSpawned(go.transform))
				{
					PoolManager.Pools[PoolNames[i]].Despawn(go.transform);
					return;
				}
			}
		}
		Object.Destroy(go);
	}
}
