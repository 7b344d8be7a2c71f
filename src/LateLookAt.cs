/*
 * Behavior-tree action that, while sEnable is true, turns an object each LateUpdate to face
 * another object with an upright roll, then subtracts a Euler offset. OnUpdate stays Running, so
 * the turn is reapplied every frame.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Math = System.Math;

[TaskCategory("ShootGame")]
public class LateLookAt : Action
{
    public SharedBool sEnable;
    public SharedGameObject sSelfGameObject;
    public SharedGameObject sLookAtGameObject;
    public SharedVector3 sOffset;
    GameObject Target;

    public LateLookAt()
    {

    }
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
        // The task never finishes by itself; the turning happens in OnLateUpdate, after the
        // frame's regular updates.
        return TaskStatus.Running;
    }


    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
        if (sEnable.Value)
        {
            // q turns forward toward the target. The steps below then find the up vector nearest
            // world up that is perpendicular to that direction, and roll about the direction by
            // the angle between it and q's up.
            Vector3 Forward = (sLookAtGameObject.Value.transform.position - Target.transform.position);
            Quaternion q = Quaternion.FromToRotation(Vector3.forward, Forward);
            Vector3 targetDir = q * Vector3.forward;
            Vector3 targetUp = Vector3.up;
            var orthoNormalize = Vector3.Dot(targetDir, targetUp);
            // Removes the part of world up that lies along the facing direction; facing straight
            // up leaves a zero vector here.
            Vector3 up = targetUp - targetDir * orthoNormalize;
            up.Normalize();
            Vector3 curUp = q * Vector3.up;
            var angle = Mathf.Clamp(Vector3.Dot(up, curUp), -1f, 1f);
            // Dot of two unit vectors gives the roll angle in degrees, for example a dot of 0
            // gives 90. Rounding can push the dot just past 1, so it is clamped to [-1, 1] first.
            var targetAngle = (float)Math.Acos(angle) * Mathf.Rad2Deg;
            Quaternion s = Quaternion.AngleAxis(targetAngle, targetDir);
            Quaternion final = s * q;
            // The offset is subtracted per Euler axis; an offset of (0, 90, 0) turns the yaw back
            // by 90 degrees.
            Target.transform.rotation = Quaternion.Euler(final.eulerAngles - sOffset.Value);
        }
        else
        {
        }
    }



}
