/*
 * Fires the target's vp_Shooter at a shared aim point. Each update applies the muzzle flash
 * visibility, the one-hit flag and the target position to the shooter, optionally enables firing,
 * then calls TryFire and returns Success.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/UFPS")]
    public class vp_ShooterAction : Action
    {
        public SharedGameObject sTargetGameObject;
        public SharedVector3 sShootPoint;
        public SharedBool sIsImmediately;
        public SharedBool sOneShootOneHit = true;
        public SharedBool sHideMuzzleFlash = false;

        GameObject prevGameObject;
        vp_Shooter shooter;

        public override void OnStart()
        {
            GameObject go = GetDefaultGameObject(sTargetGameObject.Value);
            // The vp_Shooter lookup is cached per target GameObject and redone only when the
            // target changes.
            if (go != prevGameObject)
            {
                shooter = go.GetComponent<vp_Shooter>();
                prevGameObject = go;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (shooter != null)
            {
                shooter.MuzzleFlash.SetActive(!sHideMuzzleFlash.Value);
                shooter.ProjectileInfo.OneShootOneHit = sOneShootOneHit.Value;
                shooter.ProjectileInfo.Target = sShootPoint.Value;
                // When immediate firing is off, whether TryFire shoots depends on the shooter's
                // own firing state.
                if (sIsImmediately.Value)
                {
                    shooter.EnableFiring();
                }
                shooter.TryFire();
            }
            return TaskStatus.Success;
        }
        public override void OnReset()
        {
            base.OnReset();
            // Restores the field defaults of true and false.
            sOneShootOneHit.Value = true;
            sHideMuzzleFlash.Value = false;
        }
    }
}
