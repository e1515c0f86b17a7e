// Stand-in for NGUI's EventDelegate: a callback, or a method name on a MonoBehaviour (public or
// private, no parameters) as the inspector wires it, run by Execute.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			// Only methods without parameters are found here, while NGUI's EventDelegate also
			// calls methods with parameters, whose values it keeps as EventDelegate.Parameter
			// entries.
			MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (mi != null) { mi.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null); return true; }
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
		return false;
	}

	bool Same(EventDelegate d)
	{
		return mCallback != null ? mCallback == d.mCallback : (mTarget == d.mTarget && mMethodName == d.mMethodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null) list[i].Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, new EventDelegate(callback)); }

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.Same(ev)) return d;
		list.Add(ev);
		return ev;
	}
}
