/*
 * Behavior-tree action that adds a GameObject to a shared list, then writes the number of non-null
 * entries into a shared int. OnStart resolves the object once: it uses sTarget, or the owner's own
 * GameObject when sTarget is empty. It also captures the list reference. OnUpdate does the add and
 * the recount in one tick and returns Success every time.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/List")]
    public class GameObjectListAdd : Action
    {
        public SharedGameObject sTarget;
        public SharedGameObjectList sGameObjectList;
        public SharedInt sStoreCount;
        GameObject target;
        List<GameObject> gameObjectList;
        public GameObjectListAdd()
        {

        }
        public override void OnStart()
        {
            target = sTarget.Value;
            if (target == null)
            {
                target = Owner.gameObject;
            }
            gameObjectList = sGameObjectList.Value;
            // A count variable that is not bound to a shared variable only triggers an error log
            // naming the behavior; the task still runs.
            if (!sStoreCount.IsShared)
            {
                if (Owner.ExternalBehavior != null)
                {
                    Debug.LogError("此属性必须指定，性能影响！[" + Owner.ExternalBehavior.BehaviorSource.behaviorName + "]");
                }
                else
                {
                    Debug.LogError("此属性必须指定，性能影响！[" + Owner.BehaviorName+"]");
                }
            }
        }

        public override TaskStatus OnUpdate()
        {

            if (target != null)
            {
                // Duplicates are not checked, so adding the same object twice puts it in the list
                // twice and counts it twice.
                gameObjectList.Add(target);
                int Count = 0;
                GameObject temp=null;
                // Null entries and destroyed objects, which Unity compares equal to null, are
                // skipped; for example [A, null] plus B stores a count of 2.
                for (int i = 0, max = gameObjectList.Count; i < max; i++)
                {
                    temp = gameObjectList[i];
                    if (temp != null)
                        Count++;
                }
                sStoreCount.Value = Count;
            }
            return TaskStatus.Success;

        }
    }
}
