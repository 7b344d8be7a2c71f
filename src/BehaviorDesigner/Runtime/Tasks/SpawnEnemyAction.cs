using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Wave")]
    public class SpawnEnemyAction : Action
    {
        public SharedTransformList sSpawnPointsClose;
        public SharedTransformList sSpawnPointsNear;
        public SharedTransformList sSpawnPointsFar;
        public SharedTransformList sSpawnPointsOther;
        public SharedTransformList sSpawnPointsPlane;
        public SharedTransformList sSpawnPointsBoss;
        public SharedBool sRandomRotOnStart = true;
        public SharedBool sCannotSpawnNew;
        public SharedGameObject sEnemyPrefab;
        public SharedGameObject sStoreCurrentEnemy;
        public SharedString sSpawnPoolName = "Avatars";
        public SharedGameObjectList sEnemiesPrefab;
        public SharedTransformList sSpawnPointsOnStart;
        private int curPointClose;
        private int curPointNear;
        private int curPointFar;
        private int curPointOther;
        private int curPointPlane;
        private int curPointBoss;
        private int curPointOnStart;
        private int curEnemyIndex;
        PathologicalGames.SpawnPool EnemyPool;

        public override void OnStart()
        {
            base.OnStart();
            EnemyPool = PathologicalGames.PoolManager.Pools.ContainsKey(sSpawnPoolName.Value) ? PathologicalGames.PoolManager.Pools[sSpawnPoolName.Value] : null;
        }

        public override TaskStatus OnUpdate()
        {
            if (sEnemiesPrefab.Value != null)
            {
                // When the list is used up or a spawn fails, the single prefab is tried in the
                // same tick.
                if (SpawnMulti()) return TaskStatus.Success;
            }

            if (sEnemyPrefab.Value != null)
            {
                if (Spawn()) return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }

        bool Spawn()
        {
            return CreateEnemy(sEnemyPrefab.Value);
        }

        bool SpawnMulti()
        {
            List<GameObject> _enemyPrefabList = sEnemiesPrefab.Value;
            if (curEnemyIndex < _enemyPrefabList.Count)
            {
                GameObject _curEnemy = _enemyPrefabList[curEnemyIndex];
                // A null list entry uses up one start point and reports success, and the next tick
                // moves on to the following entry.
                if (_curEnemy == null)
                {
                    curPointOnStart++;
                    curEnemyIndex++;
                    return true;
                }
                bool _canSpawn = CreateEnemy(_curEnemy);
                if (_canSpawn)
                {
                    // Advances only on success, so a failed spawn is retried with the same prefab.
                    curEnemyIndex++;
                }
                return _canSpawn;
            }
            return false;
        }

        bool CreateEnemy(GameObject enemy)
        {
            GameObject _enemyPrefab = null;
            SpawnPointCtrl _spawnPointCtrl = null;
            TPSA_WayPointManager _TPSA_WayPointManager = null;

            // When start points are bound, each spawn uses the next one in order. Once all are
            // used, every later spawn fails.
            if (sSpawnPointsOnStart.IsShared)
            {
                List<Transform> ptList = sSpawnPointsOnStart.Value;
                if (curPointOnStart < ptList.Count)
                {
                    int _angle = 0;
                    Transform _curPoint = ptList[curPointOnStart];
                    Quaternion _curPointRotation = _curPoint.rotation;
                    _spawnPointCtrl = _curPoint.gameObject.GetComponent<SpawnPointCtrl>();
                    // A start point without SpawnPointCtrl borrows one from the type-based point.
                    // That call also advances that group's round-robin index.
                    if (!_spawnPointCtrl)
                    {
                        Transform pt = GetPos(enemy);
                        if (pt == null)
                        {
                            Debug.Log("No Pos!");
                            return false;
                        }
                        _spawnPointCtrl = pt.gameObject.GetComponent<SpawnPointCtrl>();
                    }
                    _TPSA_WayPointManager = _curPoint.GetComponentInChildren<TPSA_WayPointManager>();
                    // A random yaw replaces the point's whole rotation, not only its Y.
                    if (sRandomRotOnStart.Value)
                    {
                        _angle = Random.Range(0, 360);
                        _curPointRotation = Quaternion.Euler(0, _angle, 0);
                    }
                    if (EnemyPool && EnemyPool.isActiveAndEnabled)
                    {
                        Transform _spawned = EnemyPool.Spawn(enemy.transform, _curPoint.position, _curPointRotation);
                        if (_spawned != null) _enemyPrefab = _spawned.gameObject;
                    }
                    // Falls back to Spawner when the pool is missing, inactive or returns no
                    // object.
                    if (_enemyPrefab == null)
                    {
                        _enemyPrefab = Spawner.Spawn(enemy, _curPoint.position, _curPointRotation);
                    }
                    curPointOnStart++;
                }
                else
                {
                    Debug.Log("StartPos Overload！");
                    return false;
                }
            }
            else
            {
                Transform pt = GetPos(enemy);
                if (pt == null)
                {
                    Debug.Log("No Pos 2!");
                    return false;
                }
                _spawnPointCtrl = pt.gameObject.GetComponent<SpawnPointCtrl>();
                if (!_spawnPointCtrl)
                {
                    Debug.Log("No PointCtrl!");
                    return false;
                }
                // With sCannotSpawnNew set, the given object itself is moved and revived instead
                // of a new instance being made. It must carry a DamageController.
                if (!sCannotSpawnNew.Value)
                {
                    if (EnemyPool && EnemyPool.isActiveAndEnabled)
                    {
                        Transform _spawned = EnemyPool.Spawn(enemy.transform, pt.position, pt.rotation);
                        if (_spawned != null) _enemyPrefab = _spawned.gameObject;
                    }
                    if (_enemyPrefab == null)
                    {
                        _enemyPrefab = Spawner.Spawn(enemy, pt.position, pt.rotation);
                    }
                }
                else
                {
                    _enemyPrefab = enemy;
                    enemy.transform.position = pt.position;
                    DamageController dc = _enemyPrefab.GetComponent<DamageController>();
                    dc.ReviveMe();
                }
            }
            if (!_enemyPrefab)
            {
                Debug.Log("enPrefab Is Null!");
                return false;
            }

            sStoreCurrentEnemy.Value = _enemyPrefab;

            // Pooled or reused objects may be inactive, and the tree must run on an active object.
            if (!_enemyPrefab.activeSelf)
            {
                _enemyPrefab.SetActive(true);
            }
            BehaviorTree _behaviorTree = _enemyPrefab.GetComponent<BehaviorTree>();
            if (_behaviorTree)
            {
                if (_spawnPointCtrl)
                {
                    _behaviorTree.SetVariableValueSafe("Cubes", _spawnPointCtrl.IdlePoints);
                }
                // Set even when null, so a reused enemy does not keep waypoints from an earlier
                // spawn.
                _behaviorTree.SetVariableValueSafe("WayPointManager", _TPSA_WayPointManager);

                _behaviorTree.EnableBehavior();
                _behaviorTree.Start();
            }

            // In PvP no spawn callbacks fire. Otherwise each callback gets the new enemy as its
            // first parameter before they run.
            if (!GameConst.IsPvP)
            {
                for (int i = 0, max = GameConst.SpawnEnemyActions.Count; i < max; i++)
                {
                    GameConst.SpawnEnemyActions[i].parameters[0] = new EventDelegate.Parameter(_enemyPrefab);
                }
                EventDelegate.Execute(GameConst.SpawnEnemyActions);
            }
            
            return true;
        }

        /// <summary>
        /// Returns the next point in the group matching the enemy's positionType, and advances that
        /// group's index with wrap-around. An unmatched type leaves ptList null.
        /// </summary>
        private Transform GetPos(GameObject enemy)
        {
            AvatarController _ctrl = enemy.GetComponent<AvatarController>();
            if (_ctrl == null)
            {
                // Logs a Chinese-language warning when the object has no AvatarController.
                Debug.Log("是不是配错了？把模型配置成了兵种！！");
                return null;
            }
            List<Transform> ptList = null;
            int curPoint = 0;
            switch (_ctrl.positionType)
            {
                case AvatarController.PositionType.Far:
                    ptList = sSpawnPointsFar.Value;
                    curPoint = curPointFar;
                    curPointFar++;
                    // Wraps to 0 so the next enemy of this type reuses the first point. With 3
                    // points the order is 0, 1, 2, 0.
                    if (curPointFar >= ptList.Count)
                    {
                        curPointFar = 0;
                    }
                    break;
                case AvatarController.PositionType.Near:
                    ptList = sSpawnPointsNear.Value;
                    curPoint = curPointNear;
                    curPointNear++;
                    if (curPointNear >= ptList.Count)
                    {
                        curPointNear = 0;
                    }
                    break;
                case AvatarController.PositionType.Closed:
                    ptList = sSpawnPointsClose.Value;
                    curPoint = curPointClose;
                    curPointClose++;
                    if (curPointClose >= ptList.Count)
                    {
                        curPointClose = 0;
                    }
                    break;
                case AvatarController.PositionType.Other:
                    ptList = sSpawnPointsOther.Value;
                    curPoint = curPointOther;
                    curPointOther++;
                    if (curPointOther >= ptList.Count)
                    {
                        curPointOther = 0;
                    }
                    break;
                case AvatarController.PositionType.Plane:
                    ptList = sSpawnPointsPlane.Value;
                    curPoint = curPointPlane;
                    curPointPlane++;
                    if (curPointPlane >= ptList.Count)
                    {
                        curPointPlane = 0;
                    }
                    break;
                case AvatarController.PositionType.Boss:
                    ptList = sSpawnPointsBoss.Value;
                    curPoint = curPointBoss;
                    curPointBoss++;
                    if (curPointBoss >= ptList.Count)
                    {
                        curPointBoss = 0;
                    }
                    break;
                default:
                    break;
            }
            Transform pt = null;
            if (curPoint < ptList.Count)
            {
                pt = ptList[curPoint];
            }
            return pt;
        }
    }
}
