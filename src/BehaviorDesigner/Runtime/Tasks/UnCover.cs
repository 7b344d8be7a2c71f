/*
 * Takes a character out of cover. It clears the owner of the stored cover object's CubeController,
 * resets aiming on the tree's PlayerCamera task if there is one, and sets the Animator's InCover
 * flag to false.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame")]
    public class UnCover : Action
    {
        public SharedGameObject sSelfGameObject;
        public SharedGameObject storedGameObject;
        private GameObject Target;
        private PlayerCamera playerCamera;

        public override void OnStart()
        {
            base.OnStart();
            if (sSelfGameObject.Value == null)
            {
                Target = Owner.gameObject;
            }
            else
            {
                Target = sSelfGameObject.Value;
            }
            // FindTask searches the owning behavior tree, so this is null when that tree has no
            // PlayerCamera task, and the aim reset is then skipped.
            playerCamera = Owner.FindTask<PlayerCamera>();
        }

        public override TaskStatus OnUpdate()
        {
            // If the stored object is unset or destroyed, the cube release is skipped, but the
            // character still leaves cover.
            if (!storedGameObject.IsNone)
            {
                GameObject _storedGO = (GameObject)storedGameObject.GetValue();
                if (_storedGO)
                {
                    CubeController _CubeController = _storedGO.GetComponent<CubeController>();
                    _CubeController.Owner = null;
                }
            }
            _UnCover();
            return TaskStatus.Success;
        }

        void _UnCover()
        {
            if (playerCamera != null)
            {
                playerCamera.AimTouchReset();
            }
            Animator animator = Target.GetComponent<Animator>();
            animator.SetBool("InCover", false);
        }
    }
}
