/*
 * Behavior tree action that sets a Ghost component's IsEnable on the chosen object, or on the tree
 * owner's object when none is given, resolved once in OnStart. It always succeeds and does nothing
 * when no Ghost is found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ShootGame/Effect/GhostAvatar")]
public class SetGhostEnabled : Action
{
    public SharedGameObject sSelfGameObject;
    public SharedBool sEnable;
    private GameObject selfGameObject;
    private Ghost ghost;

    public override void OnStart()
    {
        if (sSelfGameObject.Value == null)
        {
            selfGameObject = Owner.gameObject;
        }
        else
        {
            selfGameObject = sSelfGameObject.Value;
        }
        ghost = selfGameObject.GetComponent<Ghost>();

    }

    public override TaskStatus OnUpdate()
    {
        if (ghost != null)
        {
            ghost.IsEnable = sEnable.Value;
        }

        return TaskStatus.Success;
    }
}
