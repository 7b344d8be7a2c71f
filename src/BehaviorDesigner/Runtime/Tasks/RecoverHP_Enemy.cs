/*
 * Picks one living, active, wounded enemy from the shared list at random, restores it to full
 * health and attaches a recovery particle to it. The particle comes from the named spawn pool when
 * that pool is registered and spawns something; otherwise it comes from the global Spawner. The
 * task fails only when the list is unset, and it still succeeds when nobody needs healing.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks 
{
	[TaskCategory("ShootGame/Enemy")]
	public class RecoverHP_Enemy : Action 
	{
		public SharedGameObjectList sAllEnemies;

		public string SpawnPoolName = "Particles";

		private PathologicalGames.SpawnPool ThisSpawnPool;

		public override TaskStatus OnUpdate()
        {
			// The pool is looked up again on every tick, so a pool registered after this task
			// started is still found.
			ThisSpawnPool = PathologicalGames.PoolManager.Pools.ContainsKey(SpawnPoolName) ? PathologicalGames.PoolManager.Pools[SpawnPoolName] : null;

			if (sAllEnemies.Value == null || sAllEnemies.IsNone)
				return TaskStatus.Failure;

			List<AvatarProperties> allWillRecover = new List<AvatarProperties>();

			List<GameObject> gmList = sAllEnemies.Value;

			GameObject gm = null;

			for(int i = 0, j = gmList.Count; i < j; i++)
			{
				gm = gmList[i];

				if(gm != null && gm.activeSelf)
				{
					var properties = gm.GetComponent<AvatarProperties>();
					// Enemies that are dead or already at maxHp are skipped, so a full-health
					// group ends with no heal and no particle.
					if (!properties.isDead && properties.hp < properties.maxHp)
						allWillRecover.Add(properties);
				}
			}

			if (allWillRecover.Count > 0)
			{
				// Integer Random.Range excludes its upper bound, so with 3 candidates the index is
				// 0, 1 or 2.
				var properties = allWillRecover[UnityEngine.Random.Range(0, allWillRecover.Count)];

				properties.hp = properties.maxHp;

				//Show Effect
				GameObject particle_instance = null;

				if (ThisSpawnPool)
				{
					var spawned = ThisSpawnPool.Spawn(BuffParticles.Instance.SelectParticle("RecoverHP"));
					if (spawned != null)
						particle_instance = spawned.gameObject;
				}

				if (particle_instance == null)
				{
					particle_instance = global::Spawner.Spawn(BuffParticles.Instance.SelectParticle("RecoverHP"));
				}

				particle_instance.transform.parent = properties.gameObject.transform;
				particle_instance.transform.position = properties.gameObject.transform.position;
			}
			
			return TaskStatus.Success;
        }
    }

}
