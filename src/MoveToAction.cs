/*
 * Behavior-tree action that moves an object by transform translation, not navigation, toward a
 * fixed point, and succeeds within 0.5 units. Optionally, both the object and the point are
 * snapped to a chosen height at start, and the object turns to face the point every tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame")]
public class MoveToAction : Action
{
    public SharedGameObject sTarget;
    public SharedVector3 sMovePos;
    public SharedFloat sMoveHeight;
    public SharedBool sUseHeight;   //使用自己指定的高度
    public SharedBool sUseLookAt;   //是否启用朝向
    public SharedFloat sSpeed = 1f;  		// Walk speed.
    public SharedVector3 sMoveDir;
    GameObject Target;
    Vector3 MovePos;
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
        MovePos = sMovePos.Value;
        // Both the object and the goal are placed at the same height, so only horizontal distance
        // has to be covered.
        if (sUseHeight.Value)
        {
            Vector3 v3 = Target.transform.position;
            v3.y = sMoveHeight.Value;
            Target.transform.position = v3;
            v3 = MovePos;
            v3.y = sMoveHeight.Value;
            MovePos = v3;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (sUseLookAt.Value)
        {
            Target.transform.LookAt(MovePos);
        }
        // Movement continues while the distance is over 0.5; if sMoveDir does not lead toward the
        // point, this can keep running.
        if (Vector3.Distance(Target.transform.position, MovePos) > 0.5f)
        {
            // Translate moves in the object's local space at sSpeed units per second, using
            // forward when facing the point and sMoveDir otherwise.
            Target.transform.Translate(((sUseLookAt.Value) ? Vector3.forward : sMoveDir.Value) * Time.deltaTime * sSpeed.Value);
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }
    
}
