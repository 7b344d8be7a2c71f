/*
 * Sets up a drone's behavior tree with its body, wing, shooter, damage and the player's head as a
 * look target, then enables the tree once the game reports full initialization. Damage is written
 * both to the shooter's projectile and to the tree so they agree. SetData later rescales health
 * and attack from cached enemy data by a coefficient.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using LoaderLib.Datas;
using ShootGame.Datas;
using ShootGame.Datas.Enemy;

/// <summary>
/// 无人机控制逻辑
/// </summary>
public class UAVController : MonoBehaviour
{
    #region Public Property
    public GameObject UAV; //无人机本体模型
    public GameObject UAV_WING; //无人机机翼
    public int Damage;
    #endregion

    #region Private Property
    private AvatarProperties properties;
    private BehaviorTree m_tree;
    private vp_Shooter shooter;
    private bool IsInit;
    #endregion

    #region 常规生命周期函数
    void Awake()
    {
        m_tree = gameObject.GetComponent<BehaviorTree>();
        m_tree.SetVariableValueSafe("UAV", UAV);
        m_tree.SetVariableValueSafe("UAV_WING", UAV_WING);
        // The shooter is found as a direct child named "Shooter" under the drone body.
        shooter = UAV.transform.FindChild("Shooter").GetComponent<vp_Shooter>();
        m_tree.SetVariableValueSafe("vpShooter", shooter.gameObject);

        shooter.ProjectileInfo.Damage = Damage;
        m_tree.SetVariableValueSafe("Damage", Damage);

        GameObject target = GameSystem.instance.player.GetComponent<AvatarProperties>().Head.gameObject;
        m_tree.SetVariableValueSafe("LookAtTarget", target);

        properties = GetComponent<AvatarProperties>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // After the tree is enabled, Update does nothing more.
        if (IsInit)
            return;

        if (!IsInit &&
            GameSystem.instance &&
            GameSystem.instance.IsAllInitOK)
        {
            m_tree.enabled = true;
            IsInit = true;
        }
    }
    #endregion

    #region 私有函数

    /// <summary>
    /// 由外部进行调用
    /// </summary>
    /// <param name="owner"></param>
    void CreateFrom(GameObject owner)
    {

    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="coefficient"></param>
    void SetData(float coefficient)
    {
        Hash<EnemyInfo> hash = Hash<EnemyInfo>.LoadFromCache("EnemyInfo");
        EnemyInfo enemyInfo = (hash.GetDataByID(7) as EnemyInfo);

        // The cast truncates, so baseAtk 10 with coefficient 1.25 gives 12, while health stays
        // fractional.
        int atk = (int)(enemyInfo.baseAtk * coefficient);
        float hp = enemyInfo.baseHp * coefficient;

        // Setting maxHp and hp together makes the drone start at full scaled health.
        properties.maxHp = properties.hp = hp;

        // This replaces the Damage value set in Awake, in both the shooter and the tree.
        shooter.ProjectileInfo.Damage = atk;
        m_tree.SetVariableValueSafe("Damage", atk);
    }

    #endregion
}
