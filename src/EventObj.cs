/*
 * Base scene event driven by a BehaviorTree on the same object. Awake caches the transform and the
 * tree before the OnAwake hook runs. Start collects idle points, registers the tree's three events
 * and then calls OnStart. Each frame it writes into the tree's IsBombIdle variable whether every
 * idle point is free. On completion it forwards the event to the tree of each idle point's owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class EventObj : MonoBehaviour {
	public enum EventType
	{
		Bomb
	}
	public int Id = 1;
	public float EventTimer;
	public EventType Type;
	public bool PerformEvents = true;

	public List<CubeController> IdlePoints;

	protected BehaviorTree m_tree;
	protected Transform PTransform;

	public static string OnCompleteEvent = "OnComplete";
	public static string OnIntractiveEvent = "OnIntractive";
	public static string OnUnIntractiveEvent = "OnUnIntractive";

	
	void Awake()
	{
		PTransform = transform;
		m_tree = gameObject.GetComponent<BehaviorTree>();

		OnAwake();

	}

	void Start ()
    {
		//store idle points
		if(IdlePoints.Count == 0)
		{
			// This runs only when no idle points were assigned in the Inspector, and it relies on
			// PTransform having been cached in Awake.
			Util.StoreTransformsFromPath<CubeController>(PTransform,"IdlePoints",IdlePoints);
		}

		RegisterEvents();

		OnStart();
	}

	void Update () {

		m_tree.SetVariableValueSafe("IsBombIdle",IsAllIdlePointEmpty());
	}


	/// <summary>
	/// An empty list counts as all free and returns true.
	/// </summary>
	public bool IsAllIdlePointEmpty()
	{
		CubeController idle;
		for(int i = 0,length = IdlePoints.Count; i < length; i ++)
		{
			idle = IdlePoints[i];
			if(!idle.IsFree)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the first free point in list order, or null when none is free or the list is empty.
	/// </summary>
	public CubeController GetEmptyIdlePoint()
	{
		CubeController idle = null;
		for(int i = 0,length = IdlePoints.Count; i < length; i ++)
		{
			idle = IdlePoints[i];
			if(idle.IsFree)
				return idle;
		}
		return null;
	}

	protected virtual void OnAwake()
	{

	}

	protected virtual void OnStart()
	{
		
	}

	protected virtual void RegisterEvents()
	{
		m_tree.RegisterEvent(OnCompleteEvent, OnComplete);
		m_tree.RegisterEvent(OnIntractiveEvent, OnIntractive);
		m_tree.RegisterEvent(OnUnIntractiveEvent, OnUnIntractive);
	}


	protected virtual void OnIntractive()
	{

	}

	protected virtual void OnUnIntractive()
	{
		
	}

	/// <summary>
	/// The tree event carries Type and Id as its two arguments; owners without a BehaviorTree are
	/// skipped.
	/// </summary>
	protected virtual void OnComplete()
	{
		if(PerformEvents)
		{
			GameObject Enemy;
			BehaviorTree enemyTree;
			CubeController idle;
			for(int i = 0,length = IdlePoints.Count; i < length; i ++)
			{
				idle = IdlePoints[i];
				Enemy = idle.Owner;

				if(Enemy != null)
				{
					enemyTree = Enemy.GetComponent<BehaviorTree>();
					if(enemyTree!= null)
					enemyTree.SendEvent<object, object>(OnCompleteEvent,Type,Id);
				}
			}
		}
	}
}
