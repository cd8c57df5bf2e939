// Part of the engine stand-in: which script fields Unity serialises, their deserialised defaults,
// the host's wiring of unset fields, and the field copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const int WireDepth = 3;
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list))
				return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						list.Add(f);
			fieldCache[type] = list;
			return list;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.Name.Contains("<"))
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			// An element class needs no parameterless constructor: Unity makes list items without one.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && (IsSerializableType(t.GetElementType()) || t.GetElementType().IsSerializable);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]) || t.GetGenericArguments()[0].IsSerializable;
			// Every struct counts as serialisable here, whereas Unity serialises a struct of the
			// project's own only when it is marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			return IsPlainSerializable(t);
		}

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		// Unity's deserialised defaults (strings "", arrays and lists empty, [Serializable] classes new),
		// and, for components and GameObjects the host's table leaves unset, a child named after the field.
		internal static void ApplyDefaults(Component c, BuildContext ctx)
		{
			if (c is Transform)
				return;
			int depth;
			ctx.depth.TryGetValue(c.gameObject, out depth);
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (f.GetValue(c) != null)
				{
					if (IsPlainSerializable(f.FieldType))
						FillPlain(f.GetValue(c), 0);
					continue;
				}
				object value = DefaultValue(f.FieldType, 0);
				if (value == null && depth < WireDepth)
					value = Wire(c, f, depth, ctx);
				if (value != null)
					f.SetValue(c, value);
			}
		}

		static object DefaultValue(Type t, int level)
		{
			if (t == typeof(string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(t);
			if (level < 4 && IsPlainSerializable(t))
			{
				object o = Activator.CreateInstance(t);
				FillPlain(o, level + 1);
				return o;
			}
			return null;
		}

		static void FillPlain(object o, int level)
		{
			if (o == null || level > 4)
				return;
			foreach (FieldInfo f in Fields(o.GetType()))
				if (f.GetValue(o) == null)
				{
					object v = DefaultValue(f.FieldType, level);
					if (v != null)
						f.SetValue(o, v);
				}
		}

		static object Wire(Component c, FieldInfo f, int depth, BuildContext ctx)
		{
			Type t = f.FieldType;
			string owner = f.DeclaringType.Assembly.GetName().Name;
			if (owner == "UnityEngine" || owner == "Plugins")
				return null;
			bool isComponent = typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
			if (!isComponent && t != typeof(GameObject))
				return null;
			// A field the inspector hides is set by code, never wired.
			if (f.GetCustomAttribute<HideInInspector>() != null || Host.leftUnset.Contains((c, f.Name)))
				return null;
			GameObject child = new GameObject(f.Name);
			child.transform.parentTransform = c.transform;
			c.transform.children.Add(child.transform);
			child.layer = c.gameObject.layer;
			ctx.depth[child] = depth + 1;
			if (t == typeof(GameObject))
				return child;
			if (t == typeof(Transform))
				return child.transform;
			return child.AddComponent(t);
		}

		// Copies the serialised fields of a script to its copy; references inside the copied hierarchy point at the copy.
		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), map, 0) ?? DefaultValue(f.FieldType, 0));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int level)
		{
			if (value == null)
				return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string) || level > 6)
				return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(CopyValue(src.GetValue(i), map, level + 1), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					dst.Add(CopyValue(item, map, level + 1));
				return dst;
			}
			if (IsPlainSerializable(t))
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in Fields(t))
					f.SetValue(copy, CopyValue(f.GetValue(value), map, level + 1) ?? DefaultValue(f.FieldType, level + 1));
				return copy;
			}
			return value;
		}
	}
}
