/*
 * Behavior-tree action that starts a camera earthquake with a strength scaled by sImpact and a
 * length from sDuration, then returns Success. The shared values are copied in OnStart and
 * combined in OnUpdate.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;
[TaskCategory("ShootGame/Motion")]
public class EarthquakeShake : Action
{
    public SharedFloat sImpact = 0.1f;//冲击力度 
    public SharedFloat sDuration = 1f;//持续时间
    public SharedVector3 sForcePower = new Vector3(0.5f, 0.5f, 1);
    vp_FPCamera2 camera;
    Vector3 ForcePower;
    float Impact;
    float Duration;
    
    public override void OnStart()
    {
        camera = GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>();
        ForcePower = sForcePower.Value;
        Impact = sImpact.Value;
        Duration = sDuration.Value;
    }
    public override TaskStatus OnUpdate()
    {
        if (camera)
        {
            // The x and y strengths are scaled and z is replaced with the duration; (0.5, 0.5, 1)
            // with impact 0.1 and duration 2 becomes (0.05, 0.05, 2).
            ForcePower.x *= Impact;
            ForcePower.y *= Impact;
            ForcePower.z = Duration;
            camera.Player.CameraEarthQuake.TryStart(ForcePower);
        }
        return TaskStatus.Success;
    }
}
