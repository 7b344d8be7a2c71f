/*
 * Behavior tree action that copies a shared bool into the static EasyTouchManager.IsEnable flag on
 * each update and succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ShootGame/EasyTouch")]
public class SetEnable : Action
{
    public SharedBool sIsEnable;
    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        EasyTouchManager.IsEnable = sIsEnable.Value;
        return TaskStatus.Success;
    }
}
