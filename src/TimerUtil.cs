using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot delayed calls: In(seconds, callback) calls back from a hidden object's LateUpdate, after the frame's updates, once the
/// delay has passed (game time), at the earliest in the next frame, never at once. A callback whose target object has
/// been destroyed is dropped.
/// </summary>
public class TimerUtil : MonoBehaviour
{
	class Timer
	{
		public float left;
		public int frame;
		public Delegate call;
	}

	static TimerUtil runner;
	static List<Timer> timers = new List<Timer>();

	public static void In(float seconds, Action callback)
	{
		Add(seconds, callback);
	}

	/// <summary> For a method with one optional bool (TimeManager.SaveLastSaveTime): called with its default, true. </summary>
	public static void In(float seconds, Action<bool> callback)
	{
		Add(seconds, callback);
	}

	static void Add(float seconds, Delegate call)
	{
		if (call == null)
			return;
		if (runner == null)
		{
			// A new runner (first use, or the old one was destroyed) starts with no pending calls.
			timers.Clear();
			GameObject go = new GameObject("TimerUtil");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<TimerUtil>();
		}
		timers.Add(new Timer { left = seconds, frame = Time.frameCount, call = call });
	}

	void LateUpdate()
	{
		List<Timer> due = new List<Timer>();
		foreach (Timer t in timers)
		{
			if (t.frame == Time.frameCount)
				continue;
			t.left -= Time.deltaTime;
			if (t.left <= 0)
				due.Add(t);
		}
		foreach (Timer t in due)
		{
			timers.Remove(t);
			UnityEngine.Object target = t.call.Target as UnityEngine.Object;
			if (t.call.Target is UnityEngine.Object && target == null)
				continue;
			try
			{
				if (t.call is Action<bool>)
					((Action<bool>)t.call)(true);
				else
					((Action)t.call)();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
	}
}
