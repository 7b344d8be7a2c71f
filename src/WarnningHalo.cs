/*
 * On each tick, sets the shared warning halo's visibility from sIsShow, moves it to the stored
 * player position and then succeeds immediately.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class WarnningHalo : Action
{
    public SharedVector3 sPlayerStaticPos;
    public SharedBool sIsShow;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        GameSystem.instance.WarningHalo.SetActive(sIsShow.Value);
        GameSystem.instance.WarningHalo.transform.position = sPlayerStaticPos.Value;
        return TaskStatus.Success;
    }
}
