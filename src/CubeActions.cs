/*
 * Behavior tree actions for cover cubes: CubeCtrlAction claims or releases a cube by setting its
 * CubeController Owner, and IsCubeType tests the cube's type. Both fall back to the tree owner's
 * object when their shared variable is empty.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

//碰到掩体的时候处理
[TaskCategory("ShootGame/Cube")]
public class CubeCtrlAction : Action
{
    public SharedGameObject sCube;
    public SharedGameObject sOwner;
    public SharedBool sIsRemove;
    private GameObject Target;
    public override void OnStart()
    {
        if (sOwner.Value == null)
        {
            Target = Owner.gameObject;
        }
        else
        {
            Target = sOwner.Value;
        }
    }

    public override TaskStatus OnUpdate()
    {
        // Fails only when no cube is given; a cube without a CubeController still succeeds
        // unchanged.
        if (sCube.Value)
        {
            CubeController cubeCtrl = sCube.Value.GetComponent<CubeController>();
            if (cubeCtrl)
            {
                if (sIsRemove.Value)
                {
                    cubeCtrl.Owner = null;
                }
                else
                {
                    cubeCtrl.Owner = Target;
                }

            }

            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}

[TaskCategory("ShootGame/Cube")]
public class IsCubeType : Action
{
    public SharedGameObject sCube;

    public CubeController.CUBE_TYPE CompareCubeType;
    private GameObject Target;
    private CubeController ctrl;
    public override void OnStart()
    {
        if (sCube.Value == null)
        {
            Target = Owner.gameObject;
        }
        else
        {
            Target = sCube.Value;
        }
    }

    public override TaskStatus OnUpdate()
    {
        // The component is fetched on each update, while Target stays fixed from OnStart; with no
        // cube given the owner's own object is tested.
        ctrl = Target.GetComponent<CubeController>();
        if (ctrl != null && ctrl.cubeType == CompareCubeType)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
