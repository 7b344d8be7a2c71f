/*
 * Behavior-tree action that removes a GameObject from a shared list and writes the number of
 * non-null entries left into a shared int. OnStart resolves the object, falling back to the
 * owner's GameObject, and captures the list reference. OnUpdate removes and recounts in one tick
 * and returns Success whether or not anything was removed.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/List")]
    public class GameObjectListRemove : Action
    {
        public SharedGameObject sTarget;
        public SharedGameObjectList sGameObjectList;
        public SharedInt sStoreCount;
        GameObject target;
        List<GameObject> gameObjectList;
        public GameObjectListRemove()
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

            if (!sStoreCount.IsShared)
            {
                Debug.LogError("此属性必须指定，性能影响！");
            } 
        }

        public override TaskStatus OnUpdate()
        {
            // IndexOf finds only the first match, so when the object appears twice one copy stays;
            // -1 means it is absent and the stored count is left unchanged.
            int index = gameObjectList.IndexOf(target);//List<GameObject> 赋值 是浅拷贝，只拷引用，index也正常会是-1
           
            if (index != -1)
            {
                gameObjectList.RemoveAt(index);
                int Count = 0;
                GameObject temp = null;
                // The recount skips null and destroyed entries; [A, B, null] minus A stores 1.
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
