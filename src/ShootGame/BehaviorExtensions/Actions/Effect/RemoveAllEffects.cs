/*
 * Behavior tree action that destroys every effect instance tracked by the target's BehaviorEffect,
 * then succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ShootGame.BehaviorExtensions.Actions.Effect.Mono;

namespace ShootGame.BehaviorExtensions.Actions.Effect
{
	[TaskCategory("ShootGame/Effect")]
	public class RemoveAllEffects : Action 
	{
		public SharedGameObject sSelfGameObject;
		private GameObject selfGameObject;
		
		private BehaviorEffect Effect;
		
		public override void OnStart()
		{
			// With no shared target object set, the tree's owner is used.
			if (sSelfGameObject.Value == null) { selfGameObject = Owner.gameObject; }
			else { selfGameObject = sSelfGameObject.Value; }
			Effect = selfGameObject.GetComponent<BehaviorEffect>();
		}
		
		public override TaskStatus OnUpdate()
		{
			// A missing BehaviorEffect is ignored, and the task still succeeds.
			if (Effect)
			{
				Effect.RemoveAllEffects();
			}
			
			return TaskStatus.Success;
		}
	}
}
