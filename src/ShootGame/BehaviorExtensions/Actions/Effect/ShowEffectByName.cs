/*
 * Behavior tree action that spawns a named effect through the target's BehaviorEffect; the target
 * defaults to the tree's owner.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ShootGame.BehaviorExtensions.Actions.Effect.Mono;

namespace ShootGame.BehaviorExtensions.Actions.Effect
{
	[TaskCategory("ShootGame/Effect")]
	public class ShowEffectByName : Action 
	{
		public SharedGameObject sSelfGameObject;
		public SharedString sShowEffectName;
		public SharedVector3 sShowToCustom;
		public SharedBool sIsShowToCustom;
		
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
			// When sIsShowToCustom is true, the effect spawns at the sShowToCustom point;
			// otherwise it appears at the config's own ShowTo transform. The task fails when the
			// component or the named config is missing.
			var satisfies = Effect && (sIsShowToCustom.Value ? Effect.ShowEffectByName(sShowEffectName.Value, sShowToCustom.Value) 
												: Effect.ShowEffectByName(sShowEffectName.Value));

			if (Effect && satisfies)
			{
				return TaskStatus.Success;
			}
			
			return TaskStatus.Failure;
		}
	}
}
