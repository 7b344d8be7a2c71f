/*
 * Picks a revive point and writes its position to a shared Vector3. OnStart resolves the target,
 * falling back to this object, and caches the transform list. OnUpdate then chooses according to
 * GetMode.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame/Player")]
public class GetRevivePos : Action
{
    public SharedGameObject sTarget;
    public SharedTransformList sRevivePos;
    public SharedVector3 sStorePos;
  
    public Mode GetMode;
    GameObject Target;
    List<Transform> RevivePos;

    public enum Mode
    {
        RandomMode
    }

    public override void OnStart()
    {
        if (sTarget.Value == null)
        {
            Target = gameObject;
        } else
        {
            Target = sTarget.Value;
        }

        RevivePos = sRevivePos.Value;

    }

    public override TaskStatus OnUpdate()
    {
        Transform TempPos = null;

        switch (GetMode)
        {
            case Mode.RandomMode:
                if (RevivePos != null && RevivePos.Count > 0)
                {
                    // The integer overload excludes the upper bound, so with 3 entries the index
                    // is 0, 1 or 2.
                    int RandomPosId = Random.Range(0, RevivePos.Count);
                    TempPos = RevivePos[RandomPosId];


                }
                break;
        }
        // A null or empty list, or a null entry, gives Failure and leaves sStorePos unchanged.
        if (TempPos == null)
        {
            return TaskStatus.Failure;
        }
        sStorePos.Value = TempPos.position;
        return TaskStatus.Success;
    }
}
