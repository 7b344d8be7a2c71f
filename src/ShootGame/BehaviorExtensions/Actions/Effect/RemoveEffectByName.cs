/*
 * Behavior tree action that destroys the tracked effect instance with the given name on the
 * target's BehaviorEffect; the target falls back to the tree's owner.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ShootGame.BehaviorExtensions.Actions.Effect.Mono;

namespace ShootGame.BehaviorExtensions.Actions.Effect
{
	[TaskCategory("ShootGame/Effect")]
	public class RemoveEffectByName : Action 
	{
		public SharedGameObject sSelfGameObject;
		public SharedString sEffectName;
		
		private GameObject selfGameObject;
		
		private BehaviorEffect Effect;
		
		public override void OnStart()
		{
			if (sSelfGameObject.Value == null) { selfGameObject = Owner.gameObject; }
			else { selfGameObject = sSelfGameObject.Value; }
			Effect = selfGameObject.GetComponent<BehaviorEffect>();
		}
		
		public override TaskStatus OnUpdate()
		{
			// Fails when the component is missing or no instance was recorded under that name.
			if (Effect && Effect.RemoveEffectByName(sEffectName.Value))
			{
				return TaskStatus.Success;
			}
			else
				return TaskStatus.Failure;
		}
	}
}
