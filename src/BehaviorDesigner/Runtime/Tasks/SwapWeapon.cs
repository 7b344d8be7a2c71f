/*
 * Switches weapons once and succeeds. A non-zero sToId selects that weapon, remembers the current
 * one and consumes the request; otherwise the task toggles between pistol and long gun. Camera
 * touch state is reset afterward.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class SwapWeapon : Action
    {
        public SharedInt sWeaponId;
        public SharedInt sOldWeaponId;
        public SharedInt sToId;
        private WeaponCtrl weaponCtrl;
        private PlayerCamera playerCamera;

        // Use this for initialization
        public override void OnStart()
        {
            base.OnStart();

            weaponCtrl = base.Owner.FindTask<WeaponCtrl>();
            playerCamera = base.Owner.FindTask<PlayerCamera>();
        }

        // Update is called once per frame
        public override TaskStatus OnUpdate()
        {
            int toId = (int)sToId.GetValue();

            if (toId != 0)
            {
                // sOldWeaponId lets the next plain swap start from the weapon used before this
                // direct pick.
                sOldWeaponId.SetValue(sWeaponId.GetValue());
                weaponCtrl.SelectWeapon(toId);
                sToId.SetValue(0);
            }
            else
            {
                int weaponId = sWeaponId.Value;
                if (sOldWeaponId.Value != 0)
                {
                    // A remembered grenade or flashbang is dropped, so the toggle starts from the
                    // current weapon; any other remembered id replaces it as the basis and is
                    // cleared.
                    if (sOldWeaponId.Value == (int)WeaponCtrl.WEAPON_THROW.Granade
                        || sOldWeaponId.Value == (int)WeaponCtrl.WEAPON_THROW.Flashbang)
                    {
                        sOldWeaponId.Value = 0;
                    }
                    else
                    {
                        weaponId = sOldWeaponId.Value;
                        sOldWeaponId.SetValue(0);
                    }
                }

                // Ids other than the pistol and long gun select nothing.
                if (weaponId == (int)WeaponCtrl.WEAPON.Pistol)
                {
                    weaponCtrl.SelectWeapon((int)WeaponCtrl.WEAPON.LongGun);
                }
                else if (weaponId == (int)WeaponCtrl.WEAPON.LongGun)
                {
                    weaponCtrl.SelectWeapon((int)WeaponCtrl.WEAPON.Pistol);
                }
            }

            // Clears camera touch and re-derives drag speed on every path, including a toggle that
            // selected nothing.
            playerCamera.AimTouchReset();
            
            return TaskStatus.Success;
        }
    }
}
