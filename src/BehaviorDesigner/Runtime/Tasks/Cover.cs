/*
 * Behavior tree action that puts an avatar into cover. Awake resolves the target avatar, its
 * Animator and the PlayerCamera task once. Each update optionally copies an input object into a
 * shared store, resets camera aiming, and sets the InCover animator flag unless standing. When
 * sEnforceLookAtZero is set and the local rotation differs from (0, sGameWorldRotationY, 0),
 * _Cover raises IsLookAtting and OnUpdate then snaps the rotation and clears the flag.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame")]
    public class Cover : Action
    {
        public SharedGameObject sSelfGameObject;
        public SharedGameObject sInputGameObject;
        public SharedGameObject sStoreGameObject;
        public SharedInt sGameWorldRotationY;
        public SharedBool sIsStand;
        public SharedBool sEnforceLookAtZero;
        private GameObject Target;

        private PlayerCamera playerCamera;
        private Animator PAnimator;
        private bool IsLookAtting;
        private Vector3 LookAtPos;

        public override void OnAwake()
        {
            base.OnAwake();
            if (sSelfGameObject.Value == null)
            {
                Target = Owner.gameObject;
            }
            else
            {
                Target = sSelfGameObject.Value;
            }
            PAnimator = Target.GetComponent<Animator>();
            playerCamera = Owner.FindTask<PlayerCamera>();
            // Only yaw is set, and it is read once at awake, so later changes to
            // sGameWorldRotationY are not seen.
            LookAtPos = new Vector3(0, sGameWorldRotationY.Value, 0);
        }

        public override void OnStart()
        {
            base.OnStart();
        }


        public override TaskStatus OnUpdate()
        {
			// When the store variable is bound, a bound non-null input is required or the task
			// fails before any cover handling; an unbound store skips this step.
			if(sStoreGameObject.IsShared)
			{
				if(sInputGameObject.IsShared && sInputGameObject.Value)
				{
					sStoreGameObject.Value = sInputGameObject.Value;
				}
				else
				{
					return TaskStatus.Failure;
				}
			}
            _Cover();

            if (IsLookAtting)
            {
                Target.transform.localEulerAngles = LookAtPos;
                IsLookAtting = false;
            }
            return TaskStatus.Success;
        }

        private void _Cover()
        {
            //进入掩体
            if (playerCamera != null)
            {
                playerCamera.AimTouchReset();
            }

            if (sEnforceLookAtZero.Value && Target.transform.localEulerAngles != LookAtPos)
            {
                IsLookAtting = true;
            }

            // Standing cover leaves the InCover flag untouched.
            if (!sIsStand.Value)
            {
                PAnimator.SetBool("InCover", true);
            }
        }
    }
}
