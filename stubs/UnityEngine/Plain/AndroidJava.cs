// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: calls go to handlers that the service stand-ins register by method name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly Dictionary<string, Action<object[]>> handlers = new Dictionary<string, Action<object[]>>();

		// Not Unity: a service stand-in takes the calls named method; a call that no one took does nothing.
		public static void Register(string method, Action<object[]> handler) { handlers[method] = handler; }

		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { Dispatch(methodName, args); }

		// Every static field that is an object (UnityPlayer.currentActivity) is an object whose calls go through the same registry.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
			return default(T);
		}

		static void Dispatch(string methodName, object[] args)
		{
			Action<object[]> h;
			if (methodName != null && handlers.TryGetValue(methodName, out h)) h(args ?? new object[0]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
