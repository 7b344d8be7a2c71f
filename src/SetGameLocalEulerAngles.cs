/*
 * Sets the target's local Euler angles to sLocalEulerAngles with sGameWorldRotationY added to the
 * yaw; the target defaults to the tree's own GameObject.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame")]
public class SetGameLocalEulerAngles : Action
{
    public SharedGameObject sSelfGameObject;
    public SharedVector3 sLocalEulerAngles;
    public SharedInt sGameWorldRotationY;

    private GameObject Target;

    public override void OnStart()
    {
        if (sSelfGameObject.Value == null)
        {
            Target = Owner.gameObject;
        }
        else
        {
            Target = sSelfGameObject.Value;
        }
    }

    public override TaskStatus OnUpdate()
    {
        Vector3 _Vector = sLocalEulerAngles.Value;
        // For example, (10, 90, 0) with a world rotation of 45 gives (10, 135, 0).
        _Vector.y += sGameWorldRotationY.Value;
        Target.transform.localEulerAngles = _Vector;
        return TaskStatus.Success;
    }
}
