/*
 * Camera behavior tree actions that each finish in one update. ChangeCamera asks GameSystem to
 * switch only when the type differs, IsCamActionOver maps CameraManager's action-over flag to
 * success or failure, PlayCamAnimation and StopCamAnimation forward to CameraManager, and
 * CameraFadeInOut just succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ShootGame/Camera")]
public class CameraFadeInOut : Action
{
    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/Camera")]
public class ChangeCamera : Action
{
    public GameSystem.CameraType CamType;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        // Skipping the call when already on this type avoids restarting the switch.
        if (CamType != GameSystem.instance.CamType)
        {
            GameSystem.instance.ChangeCameraByType(CamType);
        }
        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/Camera")]
public class IsCamActionOver : Action
{
    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if (CameraManager.GetInstance().GetActionIsOver())
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}

[TaskCategory("ShootGame/Camera")]
public class PlayCamAnimation : Action
{
    public SharedString sCameraAniName;
    public SharedGameObject sTarget;
    public CameraManager.CamAniType CamType;
    private GameObject Target;

    public override void OnStart()
    {
        // A null, unbound or empty variable all fall back to the tree owner's object; Target is
        // fixed for the run once resolved here.
        if (sTarget == null || sTarget.IsNone || sTarget.Value == null)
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
        // Each update that reaches this task issues a new play request.
        CameraManager.GetInstance().PlayCamAnimation(sCameraAniName.Value, Target.transform, CamType);
        return TaskStatus.Success;
    }
}

[TaskCategory("ShootGame/Camera")]
public class StopCamAnimation : Action
{
    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        CameraManager.GetInstance().StopCamAnimation();
        return TaskStatus.Success;
    }
}
