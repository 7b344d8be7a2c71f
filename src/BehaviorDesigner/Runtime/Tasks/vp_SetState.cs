/*
 * Sets the named state from sState on the target's vp_Component each time it runs, then returns
 * Success.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/UFPS")]
    public class vp_SetState : Action
    {
        public SharedGameObject sTargetGameObject;
        public SharedString sState;

        GameObject prevGameObject;
        vp_Component component;

        public override void OnStart()
        {
            GameObject go = GetDefaultGameObject(sTargetGameObject.Value);
            // The component lookup is cached and redone only when the resolved target differs from
            // the last one; with no vp_Component, the task succeeds without doing anything.
            if (go != prevGameObject)
            {
                component = go.GetComponent<vp_Component>();
                prevGameObject = go;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (component != null)
            {
                component.SetState(sState.Value);
            }
            return TaskStatus.Success;
        }
    }
}
