// Marks a class as the stand-in for the named Java class, so AndroidJavaClass and AndroidJavaObject hand their calls to it.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AndroidJavaStandInAttribute : Attribute
	{
		public string JavaClassName;

		public AndroidJavaStandInAttribute(string javaClassName)
		{
			JavaClassName = javaClassName;
		}
	}
}
