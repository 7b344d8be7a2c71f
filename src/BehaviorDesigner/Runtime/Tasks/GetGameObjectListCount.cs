/*
 * Behavior-tree action that counts the non-null entries of a shared GameObject list into a shared
 * int, storing 0 when the list is null. It returns Success every time.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/List")]
    public class GetGameObjectListCount : Action
    {
        public SharedGameObjectList sGameObjectList;
        public SharedInt sStoreCount;
        List<GameObject> gameObjectList;
        public GetGameObjectListCount()
        {

        }
        public override void OnStart()
        {
            // The list reference is taken once here, so if the shared variable is later given a
            // different list, the counts in this run come from the old list.
            gameObjectList = (List<GameObject>)sGameObjectList.GetValue();
        }

        public override TaskStatus OnUpdate()
        {
            if (gameObjectList == null)
            {
                sStoreCount.Value = 0;
                return TaskStatus.Success;
            }
            int Count = 0;
            GameObject temp = null;
            for (int i = 0, max = gameObjectList.Count; i < max; i++)
            {
                temp = gameObjectList[i];
                if (temp != null)
                    Count++;
            }
            sStoreCount.Value = Count;
            return TaskStatus.Success;

        }
    }
}
