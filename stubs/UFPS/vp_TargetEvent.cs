// Stand-in for UFPS's vp_TargetEvent<T> (outside library): events sent by name to a target; nothing registers for them, so a send reaches no one.
using UnityEngine;

public static class vp_TargetEvent<T>
{
	public static void Send(Transform target, string eventName, T arg)
	{
	}
}
