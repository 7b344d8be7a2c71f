/*
 * Tilts the character's Spine1 bone to follow the camera's vertical aim. OnStart resolves the
 * avatar object and caches its bones and the PlayerCamera task. OnUpdate copies the camera's
 * negated AimY each frame. OnLateUpdate, when sActive is true, turns that value into a spine
 * rotation. OnStart must run first, since the later steps read the references it caches.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Player")]
    public class Aim : Action
    {
        public SharedBool sActive;
        /// <summary>
        /// Divisor for AimY. It is clamped to 0.1–100 before use, so a zero or negative value never
        /// reaches the division.
        /// </summary>
        public SharedFloat sSpine1RotationAdjust = 9.5f;
        public SharedFloat sSpine1RotationOffsetY = 0;
        public SharedGameObject sSelfGameObject;
        public SharedBool sReachMinimumDistance = false;

        [HideInInspector]
        public AvatarProperties properties;
        [HideInInspector]
        public float Spine1Rotation;
        [HideInInspector]
        public Transform Spine1,RightHand,RightHandIk,AimTarget;
        [HideInInspector]
        public PlayerCamera playerCamera;



        GameObject selfGameObject;


        public override void OnStart()
        {
            base.OnStart();
            // With no shared object set, the task acts on the GameObject that owns this behavior
            // tree.
            if (sSelfGameObject.Value == null)
            {
                selfGameObject = gameObject;

            }
            else {
                selfGameObject = sSelfGameObject.Value;
            }
            

            playerCamera = Owner.FindTask<PlayerCamera>();
            properties = selfGameObject.GetComponent< AvatarProperties>();
            Spine1 = properties.Spine1;
            RightHand = properties.RightHand;
            AimTarget = playerCamera.AimTarget;

        }
        float AimY;
       
        public override TaskStatus OnUpdate()
        {
            if (playerCamera != null) {
                // NaN is stored here as it comes and is filtered out later in OnLateUpdate.
                AimY = -playerCamera.AimY;
            }
            // The task never finishes, so it keeps feeding aim data for as long as the tree runs
            // it.
            return TaskStatus.Running;
        }

        public override void OnLateUpdate()
        {
            base.OnLateUpdate();
            bool tempActive = (bool)sActive.GetValue();
            if (!tempActive||float.IsNaN(AimY))
            {
                return;
            }
            ProcessSpine1Rotation();

        }

        void ProcessSpine1Rotation()
        {
            
            // Example: an AimY of 19 with an adjust of 9.5 gives 2.00. An AimY of 19 with an
            // adjust of 7 gives 2.714…, which the rounding below turns into 2.71.
            Spine1Rotation = AimY / Mathf.Clamp(sSpine1RotationAdjust.Value, 0.1f, 100f);
            Spine1Rotation = Mathf.Round(Spine1Rotation * 100f) / 100f;
            if (!float.IsNaN(Spine1Rotation))
            {
                // Only the raw z component is rebuilt, scaled by Spine1Rotation and shifted by the
                // offset. The other three components stay as they are.
                Quaternion Spine1TargetRotation = new Quaternion(Spine1.localRotation.x,
                    Spine1.localRotation.y,
                    (Spine1.localRotation.z) * Spine1Rotation - sSpine1RotationOffsetY.Value,
                    Spine1.localRotation.w);
                // Moving halfway on each call eases the bone toward the target instead of snapping
                // to it.
                Spine1.localRotation = Quaternion.Lerp(Spine1.localRotation, Spine1TargetRotation, 0.5f);
            }
        }

        void ProcessRightHandRotation()
        {
            // The hand is aimed only while the flag is false. It is then turned to face AimTarget,
            // with RightHandIk's local rotation applied on top.
            if (sReachMinimumDistance.Value == false)
            {
            Vector3 AimDirection = AimTarget.position - RightHand.position;
            Quaternion RightHandLookRotation = Quaternion.LookRotation(AimDirection);
            RightHandLookRotation *= RightHandIk.localRotation;
            RightHand.rotation = RightHandLookRotation;
            }
        }
    }
}
