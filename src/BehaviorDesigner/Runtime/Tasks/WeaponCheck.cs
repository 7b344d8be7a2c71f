/*
 * Syncs the animator and shared flags with the weapon state on each update and always succeeds. It
 * shows weapon 0 while dead and mirrors ReachMinimumDistance into CantAim. It sets
 * sIsHoldingWeapon only when a weapon is out, layer 1 is not in a NoWeapon-tagged state and the
 * weapon has a left-hand IK target. A full magazine clears the reload flags, and an empty one with
 * spare bullets starts a reload by event.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class WeaponCheck : Action
    {
        public SharedBool sIsDead;
        public SharedInt sWeaponId;
        public SharedBool sIsHoldingWeapon;
        public SharedBool sIsReload;
        public SharedBool sCanReload;

        private WeaponCtrl weaponCtrl;
        private Animator PAnimator;
        /// <summary>
        /// Hash of the state tag, compared with tagHash on layer 1.
        /// </summary>
        private int NoWeaponHashTag = Animator.StringToHash("NoWeapon");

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
            int weaponId = (int)sWeaponId.GetValue();
            if (!canInteract())
            {
                PAnimator.SetInteger("Weapon", 0);
            }
            else
            {
                // Written only on change; the same pattern guards CantAim.
                if (PAnimator.GetInteger("Weapon") != weaponId)
                {
                    PAnimator.SetInteger("Weapon", weaponId);
                }

            }

            if (weaponId > 0 && currentStateInfoTag(1) != NoWeaponHashTag)
            {
                if (weaponCtrl.CurrentSelectedWeapon != null && weaponCtrl.CurrentSelectedWeapon.weaponObj.LeftHandIK != null)
                {
                    sIsHoldingWeapon.SetValue(true);

                }
                else
                {
                    sIsHoldingWeapon.SetValue(false);

                }

               
            }
            else
            {
                sIsHoldingWeapon.SetValue(false);

            }

           
            if (PAnimator.GetBool("CantAim") != weaponCtrl.ReachMinimumDistance)
            {
                PAnimator.SetBool("CantAim", weaponCtrl.ReachMinimumDistance);
            }

            // Without a selected weapon, the reload flags keep their values.
            if (weaponCtrl.CurrentSelectedWeapon == null)
            {
                return TaskStatus.Success;
            }

            // A full magazine also clears sIsReload, which a running PlayerReload reads as a
            // cancel.
            if (weaponCtrl.CurrentSelectedWeapon.BulletsLeft == weaponCtrl.CurrentSelectedWeapon.MaxBullets)
            {
                sCanReload.SetValue(false);
                sIsReload.SetValue(false);
                
            }
            else
            {
                sCanReload.SetValue(true);                
            }

            // The !sIsReload test sends the Reload event only once per empty magazine, until the
            // flag is cleared.
            if (!sIsReload.Value && weaponCtrl.CurrentSelectedWeapon.BulletsLeft <= 0 && weaponCtrl.CurrentSelectedWeapon.BulletBoxCount > 0)
            {
                sIsReload.SetValue(true);
                Owner.SendEvent("Reload");
            }

            return TaskStatus.Success;
        }

        private bool canInteract()
        {
            if ((bool)sIsDead.GetValue())
            {
                return false;
            }

            return true;
        }

        private int currentStateInfoTag(int layer)
        {

            int currentStateInfoTag = PAnimator.GetCurrentAnimatorStateInfo(layer).tagHash;
            
            return currentStateInfoTag;
        }

        /// <summary>
        /// normalizedTime counts finished loops in its integer part, so 1.5 is halfway through the
        /// second loop.
        /// </summary>
        private float currentAnimationTime(int layer)
        {
            float currentStateTime = PAnimator.GetCurrentAnimatorStateInfo(layer).normalizedTime;

            return currentStateTime;
        }
    }
}
