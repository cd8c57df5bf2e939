// Part of the engine stand-in: finds and calls script methods by name, on any access level, as Unity's messages do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		// The method named so on the type or its bases; with an argument, one taking a parameter is preferred.
		internal static MethodInfo Find(Type type, string name, bool withArgument)
		{
			var key = (type, name, withArgument);
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == (withArgument ? 1 : 0))
					{
						found = m;
						break;
					}
					if (n <= 1 && fallback == null)
						fallback = m;
				}
				if (found == null)
					found = fallback;
			}
			cache[key] = found;
			return found;
		}

		// Calls the method; one returning IEnumerator is started as a coroutine unless asked for the enumerator.
		internal static object Invoke(Component target, string name, object arg, bool returnEnumerator)
		{
			MethodInfo m = Find(target.GetType(), name, arg != null);
			if (m == null)
				return null;
			// An overload whose parameter can't take the value yields to the one without parameters.
			if (arg != null && m.GetParameters().Length == 1 && !Accepts(m.GetParameters()[0].ParameterType, arg))
				m = Find(target.GetType(), name, false) ?? m;
			object[] args = m.GetParameters().Length == 1 ? new object[] { Convert(arg, m.GetParameters()[0].ParameterType) } : new object[0];
			object result;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			if (!returnEnumerator && result is IEnumerator && target is MonoBehaviour)
				return ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			return result;
		}

		static bool Accepts(Type type, object arg)
		{
			return type.IsInstanceOfType(arg) || (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type));
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg))
				return arg;
			try
			{
				return System.Convert.ChangeType(arg, type);
			}
			catch (Exception)
			{
				return arg;
			}
		}

		// Sends to every script on the object; true when one had the method.
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed || Find(c.GetType(), name, arg != null) == null)
					continue;
				received = true;
				Invoke(c, name, arg, false);
			}
			return received;
		}
	}
}
