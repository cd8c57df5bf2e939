// Stand-in for Unity's AndroidJavaObject: a Java object played by an instance of its stand-in class; calls without a stand-in are logged and answer the default.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		string javaClassName;
		Type standIn;
		object instance;

		/// <summary>
		/// This constructor is internal in this stub, so scripts can't create an object by Java
		/// class name as Unity's public constructor allows.
		/// </summary>
		internal AndroidJavaObject(string className, Type standInType, object standInInstance)
		{
			javaClassName = className;
			standIn = standInType;
			instance = standInInstance;
		}

		const BindingFlags InstanceCall = BindingFlags.Instance | BindingFlags.InvokeMethod;
		const BindingFlags StaticCall = BindingFlags.Static | BindingFlags.InvokeMethod;
		const BindingFlags StaticGet = BindingFlags.Static | BindingFlags.GetField | BindingFlags.GetProperty;

		public void Call(string methodName, params object[] args)
		{
			bool handled;
			Invoke(methodName, InstanceCall, args, out handled);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			bool handled;
			object value = Invoke(methodName, InstanceCall, args, out handled);
			return Answer<ReturnType>(methodName, value, handled);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			bool handled;
			Invoke(methodName, StaticCall, args, out handled);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			bool handled;
			object value = Invoke(methodName, StaticCall, args, out handled);
			return Answer<ReturnType>(methodName, value, handled);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			bool handled;
			object value = Invoke(fieldName, StaticGet, null, out handled);
			return Answer<FieldType>(fieldName, value, handled);
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity's Dispose releases the underlying Java object
		/// reference.
		/// </summary>
		public void Dispose()
		{
		}

		object Invoke(string member, BindingFlags flags, object[] callArgs, out bool handled)
		{
			handled = false;
			var args = new object[callArgs == null ? 0 : callArgs.Length];
			for (int i = 0; i < args.Length; i++)
			{
				var wrapped = callArgs[i] as AndroidJavaObject;
				args[i] = wrapped != null ? wrapped.instance : callArgs[i];
			}
			bool isInstance = (flags & BindingFlags.Instance) != 0;
			// Unity throws an AndroidJavaException for a missing Java class or method, but this
			// stub logs the call and gives null, which Answer turns into the default value.
			if (standIn == null || (isInstance && instance == null))
			{
				Debug.Log("AndroidJava " + javaClassName + "." + member + "(" + string.Join(", ", args) + "): no stand-in");
				return null;
			}
			try
			{
				object value = standIn.InvokeMember(member, flags | BindingFlags.Public, null, isInstance ? instance : null, args);
				handled = true;
				return value;
			}
			catch (MissingMemberException)
			{
				Debug.Log("AndroidJava " + javaClassName + "." + member + "(" + string.Join(", ", args) + "): the stand-in has no such member");
				return null;
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// A Java object comes back wrapped; one the stand-ins don't play is an object whose calls are logged.
		T Answer<T>(string member, object value, bool handled)
		{
			if (value is T)
				return (T)value;
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				if (value == null && handled)
					return default(T);
				object wrapped = value == null
					? new AndroidJavaObject(javaClassName + "." + member, null, null)
					: new AndroidJavaObject(JavaName(value.GetType()), value.GetType(), value);
				return (T)wrapped;
			}
			if (value is IConvertible)
				return (T)Convert.ChangeType(value, typeof(T));
			return default(T);
		}

		static string JavaName(Type type)
		{
			var mark = type.GetCustomAttribute<AndroidJavaStandInAttribute>(false);
			return mark != null ? mark.JavaClassName : type.FullName;
		}
	}
}
