/*
 * Spawns wave event objects one per tick: the n-th object in sEventObjs is placed at the n-th
 * point in sSpawnPointsEventObj. Each object comes from the named pool when it is active and from
 * Spawner otherwise, then is activated and announced through GameConst.SpawnEventObjActions. The
 * task fails once either list runs out.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Wave")]
    public class SpawnEventObjAction : Action
    {
        public SharedTransformList sSpawnPointsEventObj;
        public SharedGameObjectList sEventObjs;
        public SharedString sSpawnPoolName = "Avatars";
        /// <summary>
        /// SpawnPointIndex and SpawnCount always advance together, so objects and points are paired
        /// by position, and neither is reset within this task.
        /// </summary>
        int SpawnPointIndex;
        int SpawnCount;
        PathologicalGames.SpawnPool EnemyPool;

        public override void OnStart()
        {
            base.OnStart();
            EnemyPool = PathologicalGames.PoolManager.Pools.ContainsKey(sSpawnPoolName.Value) ? PathologicalGames.PoolManager.Pools[sSpawnPoolName.Value] : null;
        }

        public override TaskStatus OnUpdate()
        {
            if (SpawnCount < sEventObjs.Value.Count)
            {
                if (Spawn()) return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }

        bool Spawn()
        {
            if (sSpawnPointsEventObj.Value.Count > SpawnPointIndex)
            {
                GameObject _sourceObj = sEventObjs.Value[SpawnCount];
                // A null entry spawns nothing but still uses up its point and counts as success.
                if (_sourceObj)
                {
                    Transform pt = sSpawnPointsEventObj.Value[SpawnPointIndex];
                    GameObject _obj = null;
                    if (EnemyPool && EnemyPool.isActiveAndEnabled)
                    {
                        Transform _spawned = EnemyPool.Spawn(_sourceObj, pt.position, pt.rotation);
                        if (_spawned != null) _obj = _spawned.gameObject;
                    }
                    if (_obj == null)
                    {
                        _obj = Spawner.Spawn(_sourceObj, pt.position, pt.rotation);
                    }
                    if (!_obj.activeSelf)
                    {
                        _obj.SetActive(true);
                    }
                    for (int i = 0, max = GameConst.SpawnEventObjActions.Count; i < max; i++)
                    {
                        // The first parameter of each listener is overwritten with the new object
                        // before the whole list is executed.
                        GameConst.SpawnEventObjActions[i].parameters[0] = new EventDelegate.Parameter(_obj);
                    }
                    EventDelegate.Execute(GameConst.SpawnEventObjActions);
                }
                SpawnPointIndex++;
                SpawnCount++;
                return true;
            }
            return false;
        }
    }
}
