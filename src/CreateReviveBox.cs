/*
 * Behavior-tree action that spawns a ReviveBox object carrying a target, id, delay and flag. The
 * ReviveBox later raises the revive event itself.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;
[TaskCategory("ShootGame/PVP")]
public class CreateReviveBox : Action
{
    public SharedGameObject sTarget;
    public SharedInt sId;
    public SharedFloat sTimer;
    public SharedInt sFlag;
    GameObject Target;
    public override void OnStart()
    {
        if (sTarget.Value == null)
        {
            Target = Owner.gameObject;
        }
        else
        {
            Target = sTarget.Value;
        }
    }
    public override TaskStatus OnUpdate()
    {
        // A new GameObject is created on every update; the task returns Success, so each run of
        // the task makes one box.
        GameObject revive = new GameObject("ReviveBox");
        ReviveBox reviveComponent = revive.AddComponent<ReviveBox>();
        reviveComponent.ReviveTarget = Target;
        reviveComponent.Id = sId.Value;
        reviveComponent.Timer = sTimer.Value;
        reviveComponent.flag = sFlag.Value;

        return TaskStatus.Success;
    }
}
