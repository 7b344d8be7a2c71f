/*
 * Switches UI clicks and EasyTouch input together: both are enabled when sIsNoClick is false and
 * disabled when it is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame/UI")]
public class UINoClick : Action
{
    public SharedBool sIsNoClick;

    public override void OnStart()
    {
        
    }
    public override TaskStatus OnUpdate()
    {
        UIControl.UIClickEnable = !sIsNoClick.Value;
        EasyTouchManager.IsEnable = UIControl.UIClickEnable;
        return TaskStatus.Success;
    }
}
