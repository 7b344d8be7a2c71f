/*
 * Plays a timed reload. The first update raises the animator's IsReload and starts the weapon
 * reload. The task succeeds when the shared reload flag is cleared or a swap begins, which
 * cancels, or when sReloadTimeout seconds pass, which completes the reload through WhileReloading.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class PlayerReload : Action
    {
        public SharedBool sIsReload;
        public SharedBool sIsSwap;
        public SharedFloat sReloadTimeout;
        private WeaponCtrl weaponCtrl;
        private Animator PAnimator;
        private float reloadTimer;


        // Use this for initialization
        public override void OnStart()
        {
            base.OnStart();
            // The deadline is fixed at start; the unboxing cast needs the shared value to be a
            // float.
            reloadTimer = Time.time + (float)sReloadTimeout.GetValue();


            weaponCtrl = base.Owner.FindTask<WeaponCtrl>();
            PAnimator = gameObject.GetComponent<Animator>();
        }

        // Update is called once per frame
        public override TaskStatus OnUpdate()
        {
            // If IsReload is already true on entry, StartReloading is not called.
            if (!PAnimator.GetBool("IsReload"))
            {
                PAnimator.SetBool("IsReload", true);
                weaponCtrl.StartReloading();
            }


            // Checked before the timer, so a cancel on the deadline frame wins.
            if (!sIsReload.Value || sIsSwap.Value)
            {
                PAnimator.SetBool("IsReload", false);
                return TaskStatus.Success;
            }

            if (reloadTimer < Time.time)
            {
                weaponCtrl.WhileReloading();

                PAnimator.SetBool("IsReload", false);


                return TaskStatus.Success;
            }


            return TaskStatus.Running;
        }

        public override void OnReset()
        {
            base.OnReset();

            reloadTimer = Time.time + (float)sReloadTimeout.GetValue();


            weaponCtrl = base.Owner.FindTask<WeaponCtrl>();
            PAnimator = gameObject.GetComponent<Animator>();
        }
    }
}
