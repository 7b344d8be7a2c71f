/*
 * Bomb event whose completion first runs the base step that notifies enemies at the idle points,
 * then fires the ExplosionObj impact reaction.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(ExplosionObj))]
public class EventBomb : EventObj {

	private ExplosionObj explosion;
	protected override void OnAwake()
	{
		base.OnAwake();

		explosion = gameObject.GetComponent<ExplosionObj>();
	}

	protected override void OnStart()
	{

		base.OnStart();
	}

	protected override void OnUnIntractive()
	{
		base.OnUnIntractive();
	}

	protected override void OnComplete()
	{
		base.OnComplete();

		explosion.impactReaction();
	}

}
