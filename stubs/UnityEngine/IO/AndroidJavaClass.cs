// Stand-in for Unity's AndroidJavaClass: the Java class by name, played by the class marked with AndroidJavaStandIn for that name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, Type> standIns = new Dictionary<string, Type>();

		public AndroidJavaClass(string className)
			: base(className, Find(className), null)
		{
		}

		internal static Type Find(string className)
		{
			Type found;
			if (className == null)
				return null;
			if (standIns.TryGetValue(className, out found))
				return found;
			found = Search(className);
			if (found == null)
			{
				LoadReferencedAssemblies();
				found = Search(className);
			}
			if (found != null)
				standIns[className] = found;
			return found;
		}

		static Type Search(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null)
						continue;
					var mark = t.GetCustomAttribute<AndroidJavaStandInAttribute>(false);
					if (mark != null && mark.JavaClassName == className)
						return t;
				}
			}
			return null;
		}

		// A stand-in's assembly may not be loaded yet when nothing has touched it.
		static void LoadReferencedAssemblies()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
				{
					try
					{
						Assembly.Load(reference);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
