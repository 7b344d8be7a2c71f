using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Enemy")]
    public class Aim_Enemy : Action
    {
        public SharedBool sActive;
        public SharedGameObject sSelfGameObject;
        public SharedGameObject sLookAtGameObject;
        public SharedGameObject sAimTarget;

        // These are the rotation settings that can be set within the inspector.
        public float Spine1RotationAdjust = 1;
        public float Spine1LocalRotationZ = 0;
        public bool ReachMinimumDistance;

        [HideInInspector]
        public AvatarProperties properties;
        [HideInInspector]
        public float Spine1Rotation;

        // The transforms of the different bones.
        [HideInInspector]
        public Transform Spine1;
        [HideInInspector]
        public Transform RightHand;
        [HideInInspector]
        public Transform RightHandIk;

        private GameObject selfGameObject;

        private GameObject lookAtGameObject;
        private WeaponCtrl_Enemy weapon_ctrl;
        private Transform AimTarget;

        public override void OnStart()
        {
            base.OnStart();

            if (sSelfGameObject.Value == null) { selfGameObject = Owner.gameObject; }
            else { selfGameObject = sSelfGameObject.Value; }

            // Assumes the object carries AvatarProperties; Spine1 and RightHand are read once per
            // task start.
            properties = selfGameObject.GetComponent<AvatarProperties>();
            Spine1 = properties.Spine1;
            RightHand = properties.RightHand;
            
            //重置了Target时，要求重新获取这些已知变量，例如瞄准目标改变
            lookAtGameObject = sLookAtGameObject.Value;
            // The aim point is the target's head bone, published through sAimTarget for other
            // tasks.
            if (lookAtGameObject)
            {
                AimTarget = lookAtGameObject.GetComponent<AvatarProperties>().Head;
                sAimTarget.Value = AimTarget.gameObject;
            }
        }

        public override TaskStatus OnUpdate()
        {
            // Guards the divisor used in ProcessSpine1Rotation against zero.
            if (Spine1RotationAdjust == 0)
                Spine1RotationAdjust = 1;

            //重置了Target时，要求重新获取这些已知变量，例如瞄准目标改变
            if(sLookAtGameObject.Value != null && sLookAtGameObject.Value != lookAtGameObject)
            {
                lookAtGameObject = sLookAtGameObject.Value;
                AimTarget = lookAtGameObject.GetComponent<AvatarProperties>().Head;
                sAimTarget.Value = AimTarget.gameObject;
            }

            // Never finishes on its own; the bending happens every LateUpdate while the task runs.
            return TaskStatus.Running;
        }

        /// <summary>
        /// Runs after animation so the spine change is applied on top of the animated pose.
        /// </summary>
        public override void OnLateUpdate()
        {
            base.OnLateUpdate();

            var active = sActive.Value;
            if (!active)
                return;

            if (lookAtGameObject != null && AimTarget != null)
            {
                ProcessSpine1Rotation();
            }
        }

        // This is where the first bone rotation takes place. It is intended to rotate the lower spine bone.
        private void ProcessSpine1Rotation()
        {
            // Calculate the amount of rotation required from the height of the target relative to the right hand.
            Spine1Rotation = ((AimTarget.position.y - RightHand.position.y) / (Vector3.Distance(AimTarget.position, RightHand.position) / 18)) / Spine1RotationAdjust;

            // Rounds to two decimals, so 0.456 becomes 0.46.
            Spine1Rotation = Mathf.Round(Spine1Rotation * 100f) / 100f;

            // Spine1Rotation not= NaN to be on the safe side.
            if (!float.IsNaN(Spine1Rotation))
            {
                // Rotate the lower spine.
                var newRotation4 = new Quaternion(Spine1.localRotation.x, Spine1.localRotation.y,
                    Spine1.localRotation.z * Spine1Rotation + Spine1LocalRotationZ, Spine1.localRotation.w);
                // Blending halfway each frame smooths the bend instead of snapping.
                Spine1.localRotation = Quaternion.Lerp(Spine1.localRotation, newRotation4, 0.5f);
            }
        }

        // This is where the right hands rotation takes place. It is intended to pitch the hand toward the aiming target.
        //旋转手促使其指向瞄准目标
        private void ProcessRightHandRotation()
        {
            if (!ReachMinimumDistance)
            {
                var difference = AimTarget.position - RightHand.position;
                var newRotation10 = Quaternion.LookRotation(difference);

                newRotation10 = newRotation10 * RightHandIk.localRotation;
                RightHand.rotation = newRotation10;
            }
        }
    }
}
