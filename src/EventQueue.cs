using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

/// <summary>
/// Events for other objects' behaviour trees, queued by the tree task SendEventQueue and sent on the
/// next frame, in order, so a tree never receives an event in the middle of another tree's tick.
/// </summary>
public class EventQueue : MonoBehaviour
{
	private class QueuedEvent
	{
		public GameObject Target;
		public string Name;
		public object[] Args;
	}

	private static EventQueue _instance;

	public static EventQueue instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("EventQueue").AddComponent<EventQueue>();
			}
			return _instance;
		}
	}

	private List<QueuedEvent> events = new List<QueuedEvent>();

	void Awake()
	{
		_instance = this;
	}

	public void AddEvent(GameObject target, string eventName, params object[] args)
	{
		events.Add(new QueuedEvent { Target = target, Name = eventName, Args = args });
	}

	void Update()
	{
		if (events.Count == 0)
		{
			return;
		}
		QueuedEvent[] due = events.ToArray();
		events.Clear();
		for (int i = 0; i < due.Length; i++)
		{
			QueuedEvent e = due[i];
			BehaviorTree tree = e.Target != null ? e.Target.GetComponent<BehaviorTree>() : null;
			if (tree == null)
			{
				continue;
			}
			switch (e.Args.Length)
			{
			case 0:
				tree.SendEvent(e.Name);
				break;
			case 1:
				tree.SendEvent<object>(e.Name, e.Args[0]);
				break;
			case 2:
				tree.SendEvent<object, object>(e.Name, e.Args[0], e.Args[1]);
				break;
			default:
				tree.SendEvent<object, object, object>(e.Name, e.Args[0], e.Args[1], e.Args[2]);
				break;
			}
		}
	}
}
