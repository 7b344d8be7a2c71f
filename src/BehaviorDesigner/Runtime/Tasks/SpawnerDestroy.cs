/*
 * Removes a target GameObject: it goes back to the named spawn pool when one exists and to
 * Spawner.Destroy otherwise. The target falls back to the task's own GameObject when unset.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame")]
    public class SpawnerDestroy : Action
    {
        public SharedString sSpawnPoolName = string.Empty;
        [Tooltip("The GameObject of the behavior tree that should have the event sent to it. If null use the current behavior")]
        public SharedGameObject targetGameObject;
        public SharedBool sLazyDestroy = false;
        private GameObject Target;
        private PathologicalGames.SpawnPool ThisSpawnPool;
        private bool IsWaitting;

        public override void OnStart()
        {
            Target = GetDefaultGameObject(targetGameObject.Value);
            // An unknown or empty pool name leaves ThisSpawnPool null, which sends removal down
            // the Spawner.Destroy path.
            ThisSpawnPool = PathologicalGames.PoolManager.Pools.ContainsKey(sSpawnPoolName.Value) ? PathologicalGames.PoolManager.Pools[sSpawnPoolName.Value] : null;
            // With lazy destroy, the first update only returns Running, so removal happens one
            // tick later.
            IsWaitting = sLazyDestroy.Value;
        }

        public override TaskStatus OnUpdate()
        {
            if (IsWaitting)
            {
                IsWaitting = false;
                return TaskStatus.Running;
            }

            if (ThisSpawnPool)
            {
                ThisSpawnPool.Despawn(Target.transform);
            }
            else
            {
                Spawner.Destroy(Target, false);
            }

            return TaskStatus.Success;
        }
    }
}
