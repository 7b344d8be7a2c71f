// Stand-in for UFPS's vp_TargetEvent<T> (outside library): events sent by name to callbacks registered for a target object.
using System.Collections.Generic;
using UnityEngine;

public static class vp_TargetEvent<T>
{
	private class Entry
	{
		public object Target;
		public string EventName;
		public System.Action<T> Callback;
	}

	private static readonly List<Entry> m_Entries = new List<Entry>();

	public static void Register(object target, string eventName, System.Action<T> callback)
	{
		m_Entries.Add(new Entry { Target = target, EventName = eventName, Callback = callback });
	}

	// Reaches callbacks registered for the transform, its game object or any component on it.
	public static void Send(Transform target, string eventName, T arg)
	{
		if (target == null)
		{
			return;
		}
		foreach (Entry e in m_Entries.ToArray())
		{
			if (e.EventName != eventName)
			{
				continue;
			}
			Component c = e.Target as Component;
			GameObject go = e.Target as GameObject;
			if ((c != null && c.transform == target) || (go != null && go.transform == target))
			{
				e.Callback(arg);
			}
		}
	}
}
