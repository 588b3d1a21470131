// Stand-in for NGUI's EventDelegate: a callback, or a target and method name (as a prefab wires it) run by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string method;
	// The argument of a method that takes one, such as a handler told which button was pressed.
	public GameObject parameter;
	Callback mCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call.Target is MonoBehaviour mb) { target = mb; method = call.Method.Name; }
	}

	bool Matches(Callback call)
	{
		return call.Equals(mCallback) || (call.Target is MonoBehaviour mb && target == mb && method == call.Method.Name);
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			if (target == null && mCallback.Target is MonoBehaviour) return false;
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(method)) return false;
		// A prefab names its target by object path, so the method may sit on another component of that object.
		object host = target;
		MethodInfo m = Find(target.GetType());
		if (m == null)
		{
			foreach (MonoBehaviour c in target.gameObject.GetComponents<MonoBehaviour>())
				if ((m = Find(c.GetType())) != null) { host = c; break; }
		}
		if (m == null) { Debug.LogWarning("EventDelegate: no method " + method + " on " + target.name); return false; }
		m.Invoke(host, m.GetParameters().Length == 0 ? null : new object[] { parameter });
		return true;
	}

	MethodInfo Find(Type t)
	{
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == method && m.GetParameters().Length <= 1) return m;
		return null;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
			if (del != null && del.Matches(callback)) return del;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}
}
