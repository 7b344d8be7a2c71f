/*
 * Fires the selected weapon while the shared attack flag is set, at most once per ShootTimeout,
 * and pulses the animator's Shoot bool. An empty magazine with spare bullets requests a reload
 * through sIsReload instead of firing. The task keeps running.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class ShootEnemy : Action
    {
        public SharedBool sIsAttack;
        public SharedBool sIsReload;
        private WeaponCtrl weaponCtrl;
        private Animator PAnimator;
        private float lastShootTime;

        // Use this for initialization
        public override void OnStart()
        {
            base.OnStart();

            weaponCtrl = base.Owner.FindTask<WeaponCtrl>();
            PAnimator = gameObject.GetComponent<Animator>();
        }

        // Update is called once per frame
        public override TaskStatus OnUpdate()
        {
            if ((bool)sIsAttack.GetValue())
            {
                // lastShootTime holds the next allowed shot time; before it, the else branch
                // clears Shoot, so Shoot is true only from a shot until the next cooling update.
                if (lastShootTime < Time.time)
                {
                    if (weaponCtrl.CurrentSelectedWeapon.BulletsLeft > 0)
                    {
                      
                        PAnimator.SetBool("Shoot", true);
                        lastShootTime = Time.time + weaponCtrl.CurrentSelectedWeapon.ShootTimeout;
                        weaponCtrl.WhileShooting();

                        // Weapons without CanSeries fire once per press, because the attack flag
                        // is cleared after the shot.
                        if(!weaponCtrl.CurrentSelectedWeapon.CanSeries)
                        {
                            sIsAttack.SetValue(false);
                        }
                    }
                    else if (
                        weaponCtrl.CurrentSelectedWeapon.BulletBoxCount > 0)
                    {
                        // lastShootTime is left unchanged, so this branch is entered again on each
                        // update while these counts hold.
                        sIsReload.SetValue(true);

                        
                    }else
                    {
                        // With no bullets at all, WhileShooting is still called on each update,
                        // without the Shoot animation.
                        lastShootTime = Time.time;
                        weaponCtrl.WhileShooting();

                        
                    }
                }
                else
                {
                    PAnimator.SetBool("Shoot", false);
                }
            }
            else
            {
                if (PAnimator.GetBool("Shoot"))
                {

                    PAnimator.SetBool("Shoot", false);
                }
            }

            return TaskStatus.Running;
        }

        public void ReloadHandler()
        {
        }
    }
}
