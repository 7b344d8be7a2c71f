/*
 * Picks the next way point from a TPSA_WayPointManager held in a shared object, writes its
 * position to sWayPoint and tracks the chosen index in sCurPointIndex. TRandom picks a random
 * index but avoids repeating the current one, TOrder walks the list in sequence and wraps, and
 * TTarget writes nothing. The task fails when the shared object is not a TPSA_WayPointManager.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ShootGame/TPSA")]
public class GetTPSAWayPoint : Action
{
    public enum GetType
    {
        TRandom,
        TOrder,
        TTarget
    };

    public SharedObject sWayPointManager;
    public SharedVector3 sWayPoint;
    public GetType GetTypeValue;
    public SharedInt sCurPointIndex;

    TPSA_WayPointManager WayPointManager;

    public override void OnAwake()
    {
        // The index starts at zero when the tree awakes, so a TOrder walk begins at the first way
        // point.
        sCurPointIndex.Value = 0;
    }
    public override void OnStart()
    {
        WayPointManager = sWayPointManager.GetValue() as TPSA_WayPointManager;
    }

    public override TaskStatus OnUpdate()
    {
        if (WayPointManager)
        {
            switch (GetTypeValue)
            {
                case GetType.TRandom:
                    int randomPointIndex = Random.Range(0, WayPointManager.WayPoints.Count);
                    // A repeat is moved to the next index, or to the previous one at the end of
                    // the list; for example, with 4 points and current index 3, a roll of 3
                    // becomes 2. With one point, both branches clamp to 0, so the repeat stands.
                    if (randomPointIndex == sCurPointIndex.Value)
                    {
                        if (randomPointIndex + 1 > WayPointManager.WayPoints.Count - 1)
                        {
                            randomPointIndex = Mathf.Clamp(randomPointIndex - 1, 0, WayPointManager.WayPoints.Count - 1);
                        }
                        else
                        {
                            randomPointIndex = Mathf.Clamp(randomPointIndex + 1, 0, WayPointManager.WayPoints.Count - 1);
                        }
                    }
                    sWayPoint.Value = WayPointManager.WayPoints[randomPointIndex].position;
                    sCurPointIndex.Value = randomPointIndex;
                    break;
                case GetType.TOrder:
                    // The stored index is the next one to use; an out-of-range value, including
                    // the one just past the end after the last point, restarts at 0.
                    if (sCurPointIndex.Value < 0 || sCurPointIndex.Value > WayPointManager.WayPoints.Count - 1)
                    {
                        sCurPointIndex.Value = 0;
                    }
                    sWayPoint.Value = WayPointManager.WayPoints[sCurPointIndex.Value].position;
                    sCurPointIndex.Value++;
                    break;
                case GetType.TTarget:
                    break;
            }
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
