/*
 * Queues an event for a behavior tree instead of sending it at once. OnStart resolves the target
 * GameObject, and each OnUpdate hands the event name and up to three argument values to
 * EventQueue.instance, then returns Success.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskIcon("{SkinColor}SendEventIcon.png")]
    [TaskCategory("ShootGame")]
    public class SendEventQueue : Action
    {
        [Tooltip("The GameObject of the behavior tree that should have the event sent to it. If null use the current behavior")]
        public SharedGameObject targetGameObject;
        [Tooltip("The event to send")]
        public SharedString eventName;
        [Tooltip("Optionally specify a first argument to send"), SharedRequired]
        public SharedVariable argument1;
        [Tooltip("Optionally specify a second argument to send"), SharedRequired]
        public SharedVariable argument2;
        [Tooltip("Optionally specify a third argument to send"), SharedRequired]
        public SharedVariable argument3;

        /// <summary>
        /// Resolved in OnStart through GetDefaultGameObject, which falls back to the task's own
        /// GameObject when targetGameObject holds null.
        /// </summary>
        private GameObject Target;

        public override void OnStart()
        {
            Target = GetDefaultGameObject(targetGameObject.Value);
        }

        public override TaskStatus OnUpdate()
        {
            // Arguments are read in order, and the first unset one ends the chain, so setting
            // arguments 1 and 3 but not 2 sends only argument1.
            if (argument1 == null || argument1.IsNone)
            {
                EventQueue.instance.AddEvent(Target, eventName.Value);
            }
            else if (argument2 == null || argument2.IsNone)
            {
                EventQueue.instance.AddEvent(Target, eventName.Value, argument1.GetValue());
            }
            else if (argument3 == null || argument3.IsNone)
            {
                EventQueue.instance.AddEvent(Target, eventName.Value, argument1.GetValue(), argument2.GetValue());
            }
            else
            {
                EventQueue.instance.AddEvent(Target, eventName.Value, argument1.GetValue(), argument2.GetValue(), argument3.GetValue());
            }
            return TaskStatus.Success;
        }
    }
}
