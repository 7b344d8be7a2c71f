// Stand-in for NGUI's EventDelegate (outside library, replacement written from its callers): a method bound by name on a target, run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;

		public Parameter() { }
		public Parameter(UnityEngine.Object obj) { this.obj = obj; }

		public object value
		{
			get
			{
				if (obj == null) return null;
				if (string.IsNullOrEmpty(this.field)) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = obj.GetType().GetField(this.field, flags);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = obj.GetType().GetProperty(this.field, flags);
				return pi != null ? pi.GetValue(obj, null) : null;
			}
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Parameter[] mParameters;
	Callback mCallback;
	MethodInfo mMethod;
	bool mCached;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters
	{
		get
		{
			Cache();
			return mParameters;
		}
	}

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
		mParameters = null;
		mMethod = null;
		mCached = call != null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCallback = null;
		mMethod = null;
		mParameters = null;
		mCached = false;
	}

	// Finds the method by name on the target's type or its bases, private ones included.
	void Cache()
	{
		if (mCached) return;
		mCached = true;
		if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
		{
			foreach (MethodInfo mi in t.GetMethods(flags))
			{
				if (mi.Name == mMethodName) { mMethod = mi; break; }
			}
		}
		if (mMethod == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return;
		}
		ParameterInfo[] pis = mMethod.GetParameters();
		mParameters = new Parameter[pis.Length];
		for (int i = 0; i < pis.Length; ++i) mParameters[i] = new Parameter();
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null) return false;
		Cache();
		if (mMethod == null) return false;
		ParameterInfo[] pis = mMethod.GetParameters();
		object[] args = new object[pis.Length];
		for (int i = 0; i < args.Length; ++i)
		{
			object v = mParameters[i] != null ? mParameters[i].value : null;
			if (v == null && pis[i].HasDefaultValue) v = pis[i].DefaultValue;
			args[i] = v;
		}
		mMethod.Invoke(mTarget, args);
		return true;
	}

	/// <summary>
	/// Every delegate stays in the list after it runs; NGUI also removes delegates marked one-shot
	/// at this point.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Debug.LogError((ex.InnerException ?? ex).ToString());
				}
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
		{
			if (d != null && d.mCallback == callback) return d;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public override bool Equals(object obj)
	{
		// NGUI counts null as equal to a delegate that is not valid; here null never matches.
		if (obj == null) return false;
		// A callback matches only a delegate holding that same callback; NGUI also matches one
		// bound by target and method name to the callback's method, so Add here can append a
		// second delegate for a method already bound by name.
		if (obj is Callback cb) return mCallback == cb;
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null || other.mCallback != null) return mCallback == other.mCallback;
		return (object)mTarget == (object)other.mTarget && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : 0;
	}

	public override string ToString()
	{
		return mTarget != null ? mTarget.GetType() + "/" + mMethodName : mMethodName;
	}
}
