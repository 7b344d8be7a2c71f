/*
 * Behavior Designer action that throws one projectile at a shared target position each time the
 * task updates, then reports success. It spawns the prefab at the start transform, marks it as an
 * enemy object and gives its PhysicsFireObject the damage and power values. It then launches the
 * rigidbody with a ballistic velocity from GameUtils. When sShowWarnning is set, the shared
 * WarningHalo is shown at the target and hidden again through the projectile's onFinished list.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System;


/// <summary>
/// TaskCategory files this task under "ShootGame" in the Behavior Designer task list.
/// </summary>
[TaskCategory("ShootGame")]
public class WeaponThrowAction : BehaviorDesigner.Runtime.Tasks.Action
{
    public SharedGameObject sWeaponPrefab;
    public SharedTransform sWeaponStartPos;
    public SharedVector3 sTargetPosition;

    public SharedInt sDamage;
    public SharedInt sPower;

    public SharedBool sShowWarnning;

    float lob = 1.5f;

    public override void OnStart()
    {
    }

    /// <summary>
    /// Starts one throw and reports success at once, so only one grenade is spawned per run.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        TrajectoryFire();
        return TaskStatus.Success;
    }


    /// <summary>
    /// Runs from the projectile's onFinished list and reads sShowWarnning at that moment, not at
    /// throw time.
    /// </summary>
    void OnGrenadeFinished()
    {
        if (sShowWarnning.Value)
        {
            GameSystem.instance.WarningHalo.SetActive(false);
        }
    }

    private void TrajectoryFire()
    {
        DamageConfig dc = new DamageConfig();
        // No collider is known at spawn time; ExplosionObj fills one in for each collider it hits.
        dc.collider = null;

        dc.Damage = sDamage.Value;
        dc.Power = sPower.Value;
        dc.Sender = this.gameObject;
        Transform fired = this.sWeaponStartPos.Value;

        //获取弹道速度
        Vector3 velocity = GetStartingVelocity();

        //先生成再获取的原因为父级会造成弹道计算有偏移导致无法击中
        GameObject bullet = (GameObject)GameObject.Instantiate(sWeaponPrefab.Value, fired.position, fired.rotation);
        // The projectile faces the owner's forward direction rather than keeping the start
        // transform's rotation.
        bullet.transform.forward = this.Owner.transform.forward;
        bullet.layer = (int)GameLayerMask.Enemy;
        bullet.tag = GameTagMask.Enemy;

        PhysicsFireObject pfo = bullet.GetComponent<PhysicsFireObject>();
        // The prefab must carry a PhysicsFireObject, plus a Rigidbody with a Collider, for the
        // lines that follow.
        pfo.DamageInformation = dc;

        if (sShowWarnning.Value)
        {
            GameSystem.instance.WarningHalo.SetActive(true);
            GameSystem.instance.WarningHalo.transform.position = sTargetPosition.Value;
        }

        // A new listener is added for each spawned projectile, so each throw hides the halo when
        // its own projectile finishes.
        EventDelegate.Add(pfo.onFinished, OnGrenadeFinished);

        //击中后其他参数设置
        Rigidbody projectile = bullet.GetComponent<Rigidbody>();
        projectile.isKinematic = false;
        projectile.GetComponent<Collider>().isTrigger = false;
        Vector3 target = sTargetPosition.Value;
        // Outside PvP, drag depends on height. Example: target y 5 with owner y 2 gives an offset
        // of 3, which is over 2, so drag is 0.02; an offset of 2 or less gives 0.25. In PvP, drag
        // is always 0.02.
        if (GameConst.IsPvP == false)
        {
            float offset = target.y - this.Owner.transform.position.y;
            if (offset > 2)
            {
                projectile.drag = 0.02f;
            }
            else
            {
                projectile.drag = 0.25f;
            }
        }
        else
        {
            projectile.drag = 0.02f;
        }

        //使物体受弹道力
        projectile.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The velocity is zeroed first, so VelocityChange leaves exactly the computed launch
        // velocity regardless of the prefab's starting motion.
        projectile.GetComponent<Rigidbody>().AddForce(velocity, ForceMode.VelocityChange);

    }

    public Vector3 GetStartingVelocity()
    {
        Vector3 target = sTargetPosition.Value;
        //重力
        var gravity = new Vector3(0, -9.8f, 0);
        float lob = 1.5f;
        float offset = target.y - this.Owner.transform.position.y;
        // Like the drag choice, the lob uses the height gap from the owner, not from the start
        // transform. It is 2 for a gap over 2 and 1.5 otherwise.
        if (offset > 2)
        {
            lob = 2;
        }
        else
        {
            lob = 1.5f;
        }
        return GameUtils.GetTrajectoryVelocity(sWeaponStartPos.Value.position, target, lob, gravity);
    }
}
