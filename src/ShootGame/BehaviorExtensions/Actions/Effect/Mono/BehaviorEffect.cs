/*
 * Keeps a list of named effect prefabs on a GameObject and spawns them on request, remembering the
 * latest instance for each name so it can be destroyed later. The behavior tree effect tasks reach
 * it with GetComponent. Destroying the object removes every tracked instance through
 * RemoveAllEffects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ShootGame.BehaviorExtensions.Actions.Effect.Mono
{
	public class BehaviorEffect : MonoBehaviour
	{
		public List<EffectConfig> Effects;

		/// <summary>
		/// Maps an effect name to the last instance spawned for it; showing the same name again
		/// overwrites the entry, so only the newest instance is tracked.
		/// </summary>
		private Dictionary<string, GameObject> SpawnedEffects;

		void Start()
		{
			SpawnedEffects = new Dictionary<string, GameObject>();
		}

		void Update()
		{
		}

		void OnDestroy()
		{
			RemoveAllEffects();
		}

		public void RemoveAllEffects()
		{
			if (SpawnedEffects == null)
				return;

			foreach(KeyValuePair<string, GameObject> item in SpawnedEffects)
			{
				if(item.Value != null)
				{
					Spawner.Destroy(item.Value, true);
				}
			}

			SpawnedEffects.Clear();
		}

		public EffectConfig GetEffectByName(string name)
		{
			EffectConfig result = null;

			// Linear scan in which the first config with a matching name wins, so a duplicate name
			// hides later entries.
			foreach(EffectConfig config in Effects)
			{
				if(config.EffectName == name)
				{
					result = config;
					break;
				}
			}

			return result;
		}

		public bool RemoveEffectByName(string name)
        {
			if (SpawnedEffects.ContainsKey(name))
			{
				Spawner.Destroy(SpawnedEffects[name], true);

				return true;
			}
			else
				return false;
        }

		public bool ShowEffectByName(string name)
		{
			EffectConfig config = GetEffectByName(name);
			if (config != null)
			{
				SpawnedEffects[name] = config.ShowEffect();

				return true;
			}
			else
				return false;
		}

		public bool ShowEffectByName(string name, Transform pos)
		{
			EffectConfig config = GetEffectByName(name);
			if (config != null)
			{
				SpawnedEffects[name] = config.ShowEffect(pos);

				return true;
			}
			else
				return false;
		}

		public bool ShowEffectByName(string name, Vector3 pos)
		{
			EffectConfig config = GetEffectByName(name);
			if (config != null)
			{
				SpawnedEffects[name] = config.ShowEffect(pos);

				return true;
			}
			else
				return false;
		}

	}

	[System.Serializable]
	public class EffectConfig
	{
		public string EffectName;

		public GameObject EffectPrefab;

		public Transform ShowTo;

		public bool ParticleSticky;
		
		public GameObject ShowEffect() 
		{
			return ShowEffect(ShowTo);
		}

		/// <summary>
		/// Spawns at ToPos's position and rotation. When sticky, the instance is parented under
		/// ShowTo whichever transform was passed.
		/// </summary>
		public GameObject ShowEffect(Transform ToPos)
		{
			GameObject obj = GameObject.Instantiate(EffectPrefab, ToPos.position, ToPos.rotation) as GameObject;

			if (ParticleSticky)
			{
				obj.transform.parent = ShowTo;
			}
			return obj;
		}

		public GameObject ShowEffect(Vector3 ToPos)
		{
			// Only a point is given, so the instance gets identity rotation.
			GameObject obj = GameObject.Instantiate(EffectPrefab, ToPos, Quaternion.identity) as GameObject;

			if (ParticleSticky)
			{
				obj.transform.parent = ShowTo;
			}
			return obj;
		}
	}
}
