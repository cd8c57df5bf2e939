// Stand-in for NGUI's EventDelegate: a C# callback, or a script method named on a target, kept in lists that widgets call in order.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	[NonSerialized] Callback callback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	// Calls the callback, or the target's method of that name taking no arguments (any access level).
	public void Execute()
	{
		if (callback != null)
		{
			callback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
			return;
		MethodInfo method = null;
		for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
			return;
		}
		try
		{
			// A method returning IEnumerator runs as the target's coroutine, as NGUI does.
			System.Collections.IEnumerator routine = method.Invoke(target, null) as System.Collections.IEnumerator;
			if (routine != null)
				target.StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	// Adds the callback unless the list already holds it.
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null)
			return;
		foreach (EventDelegate d in list)
			if (d != null && d.callback != null && d.callback.Equals(callback))
				return;
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
		{
			EventDelegate d = list[i];
			if (d != null)
				d.Execute();
		}
	}
}
