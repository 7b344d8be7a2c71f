// Stand-in for PathologicalGames' PoolManager (outside library): named spawn pools that instantiate, reuse and despawn instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		// Makes a GameObject "<name>Pool" holding the pool; it goes away with the scene.
		public SpawnPool Create(string poolName)
		{
			GameObject owner = new GameObject(poolName + "Pool");
			SpawnPool pool = owner.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			Add(pool);
			return pool;
		}

		/// <summary>
		/// A pool under a name already taken replaces the old one here. PoolManager logs an error
		/// and keeps the first.
		/// </summary>
		public void Add(SpawnPool pool) { pools[pool.poolName] = pool; }

		public bool Remove(SpawnPool pool)
		{
			SpawnPool found;
			if (pool == null || !pools.TryGetValue(pool.poolName, out found) || !ReferenceEquals(found, pool))
				return false;
			return pools.Remove(pool.poolName);
		}

		public bool ContainsKey(string poolName) { return poolName != null && pools.ContainsKey(poolName); }

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		readonly List<Transform> spawned = new List<Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		public Transform group { get { return transform; } }

		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation, group); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, group); }
		public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform inst = null;
			for (int i = 0; i < despawned.Count; i++)
			{
				if (despawned[i] == null)
				{
					despawned.RemoveAt(i--);
					continue;
				}
				if (prefabOf[despawned[i]] == prefab)
				{
					inst = despawned[i];
					despawned.RemoveAt(i);
					break;
				}
			}
			if (inst == null)
			{
				inst = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
				// As the pool does, a new instance is numbered: "Soldier(Clone)001", "Soldier(Clone)002"...
				int made = 1;
				foreach (Transform p in prefabOf.Values) made += p == prefab ? 1 : 0;
				inst.name += made.ToString("000");
				prefabOf[inst] = prefab;
			}
			inst.parent = parent;
			inst.position = pos;
			inst.rotation = rot;
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
				return;
			instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = group;
			despawned.Add(instance);
		}

		public bool IsSpawned(Transform instance) { return instance != null && spawned.Contains(instance); }

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
			spawned.Clear();
			despawned.Clear();
		}
	}
}
