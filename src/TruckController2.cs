/*
 * Runs a truck that drops a limited batch of enemies once its behavior tree asks for them. Setup
 * waits until the player is initialized, then gives the tree the truck object and listens for its
 * "StartSpawnEnemies" event. That event turns on the spawn point and sets the global
 * "IsWaveCanSpawn" flag to false. From then on, Update spawns one enemy per SpawnDelay while fewer
 * than three enemies are in the scene and this avatar is alive. Reaching MaxSpawnCount, a failed
 * spawn or disabling the component sets "IsWaveCanSpawn" back to true.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using PathologicalGames;
using ShootGame.Datas.Enemy;
using ShootGame.Datas;

/// <summary>
/// 幽灵车车辆生成控制逻辑
/// </summary>
public class TruckController2 : MonoBehaviour
{
    #region Public Property
    public GameObject Truck; //车辆模型对象
    public GameObject SpawnEnemie; //生成敌人对象
    public string SpawnPoolName = "Avatars"; //使用的角色池名
    public Transform SpawnPoint; //产生敌人的生成点
    public float SpawnDelay = 2f;
    public int MaxSpawnCount = 5;
    #endregion

    #region Private Property
    private BehaviorTree m_tree; //行为树
    private float SpawnTimer;
    private bool isInit;
    private bool isSpawn;
    private int SpawnCount;
    private AvatarProperties properties; //角色属性
    private SpawnPool ThisSpawnPool; //使用的角色池
    #endregion

    #region 常规生命周期函数
    void Awake()
    {
        properties = gameObject.GetComponent<AvatarProperties>();
        // The pool is looked up once; if no pool has this name, SpawnEnemy falls back to
        // Spawner.Spawn for every enemy.
        ThisSpawnPool = PoolManager.Pools.ContainsKey(SpawnPoolName) ?
            PoolManager.Pools[SpawnPoolName] : null;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The tree is enabled only after its Truck variable and spawn event are set, so it cannot
        // raise the event before a handler exists.
        if (!isInit)
        {
            if (GameSystem.instance.playerInit)
            {
                m_tree = gameObject.GetComponent<BehaviorTree>();
                m_tree.SetVariableValueSafe("Truck", Truck);

                m_tree.RegisterEvent("StartSpawnEnemies", OnSpawnHandler);
                m_tree.enabled = true;
                isInit = true;
            }
        }
        else
        {
            // With SpawnDelay 2 and a spawn at time 10, the next one waits until time 12 and for
            // the enemy count to drop below three.
            if (isSpawn && GameUtils.GetEnemiesInScene() < 3 &&
                Time.time >= SpawnTimer &&
                !properties.isDead)
            {
                SpawnEnemy();
            }
        }
    }

    void OnDisable()
    {
        GlobalVariables.Instance.SetVariableValue("IsWaveCanSpawn", true);
    }

    void OnDestroy()
    {

    }
    #endregion

    #region Public Method
    public void OnSpawnHandler()
    {
        SpawnPoint.gameObject.SetActive(true);
        isSpawn = true;

        GlobalVariables.Instance.SetVariableValue("IsWaveCanSpawn", false);
    }

    public void SpawnEnemy()
    {
        // SpawnCount is never reset, so with the default of 5 the sixth eligible call ends the run
        // instead of spawning.
        if (SpawnCount >= MaxSpawnCount)
        {
            isSpawn = false;
            GlobalVariables.Instance.SetVariableValue("IsWaveCanSpawn", true);
            return;
        }

        if (SpawnEnemie)
        {
            GameObject go = null;
            if (ThisSpawnPool)
            {
                Transform spawned = ThisSpawnPool.Spawn(SpawnEnemie, SpawnPoint.position, SpawnPoint.rotation);
                if (spawned != null) go = spawned.gameObject;
            }
            else
                go = Spawner.Spawn(SpawnEnemie, SpawnPoint.position, SpawnPoint.rotation);

            // A failed spawn ends the run the same way as reaching the limit, so the global flag
            // is not left false.
            if (go == null)
            {
                isSpawn = false;
                GlobalVariables.Instance.SetVariableValue("IsWaveCanSpawn", true);
                return;
            }

            var enemyTree = go.GetComponent<BehaviorTree>();
            // The enemy gets the idle points of a random spawn point chosen by its own position
            // type, not the truck's SpawnPoint.
            var cube = GetRandomPos(go).GetComponent<SpawnPointCtrl>();

            enemyTree.SetVariableValueSafe("Cubes", cube.IdlePoints);
            enemyTree.SetVariableValueSafe("IsFromSpawn", true);

            if (!go.activeSelf)
                go.SetActive(true);

            SpawnCount++;
            // The timer starts from this spawn, so the delay counts from the last successful
            // spawn.
            SpawnTimer = Time.time + SpawnDelay;
        }
    }

    private Transform GetRandomPos(GameObject enemy)
    {
        EnemyController enemy1 = enemy.GetComponent<EnemyController>();
        List<Transform> list = null;
        // Each position type reads its own spawn point list from the WaveManager.
        switch (enemy1.positionType)
        {
            case AvatarController.PositionType.Far:
                list = WaveManager.instance.EnemySpawnPointsFar;
                break;
            case AvatarController.PositionType.Near:
                list = WaveManager.instance.EnemySpawnPointsNear;
                break;
            case AvatarController.PositionType.Closed:
                list = WaveManager.instance.EnemySpawnPointsCloser;
                break;
            case AvatarController.PositionType.Other:
                list = WaveManager.instance.EnemySpawnPointsOther;
                break;
            case AvatarController.PositionType.Plane:
                list = WaveManager.instance.EnemySpawnPointsPlane;
                break;
            default:
                break;
        }

        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count
        // minus 1.
        return list[Random.Range(0, list.Count)];
    }
    #endregion
}
