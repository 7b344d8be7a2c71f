/*
 * Caches the main and weapon camera objects from shared variables when started, then reports
 * Success on its first update without touching either camera.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class ChangeCamera : Action
    {
        public SharedBool sIsAim;
        public SharedGameObject sMainCamera;
        public SharedGameObject sWeaponCamera;
        GameObject CameraBase, WeaponCamera;

        public override void OnStart()
        {
            base.OnStart();

            // GetValue returns an object, so each value is cast back to GameObject.
            CameraBase = (GameObject)sMainCamera.GetValue();
            WeaponCamera = (GameObject)sWeaponCamera.GetValue();
        }

        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }
}
