/*
 * Behavior-tree action that pushes the current camera once, with force sForcePosition scaled by
 * sImpact, and returns Success. For example, (0, -1, 0) times 0.1 gives a downward push of 0.1.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;
[TaskCategory("ShootGame/Motion")]
public class BossShake : Action
{
    public SharedFloat sImpact = 0.1f;  
    public SharedVector3 sForcePosition = new Vector3(0, -1, 0);
    vp_FPCamera2 camera;
    public override void OnStart()
    {
        camera = GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>();
    }
    public override TaskStatus OnUpdate()
    {
        if (camera)
        {
            camera.AddForce2(sForcePosition.Value * sImpact.Value);
        }
        return TaskStatus.Success;
    }
}
