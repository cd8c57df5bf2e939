// Stand-in for FullSerializer's fsSerializer: objects to fsData and back by reflection (public fields, [SerializeField] fields, properties with setters, lists, dictionaries, enums as names).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FullSerializer
{
	public class fsSerializer
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const string TypeKey = "$type";

		public fsResult TrySerialize(Type storageType, object instance, out fsData data)
		{
			fsResult result = fsResult.Success;
			try
			{
				data = Serialize(storageType, instance, true, ref result);
			}
			catch (Exception e)
			{
				data = null;
				return fsResult.Fail(e.Message);
			}
			return result;
		}

		public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
		{
			fsResult outcome = fsResult.Success;
			try
			{
				result = Deserialize(data, storageType, result, ref outcome);
			}
			catch (Exception e)
			{
				return fsResult.Fail(e.Message);
			}
			return outcome;
		}

		fsData Serialize(Type storageType, object instance, bool root, ref fsResult result)
		{
			if (instance == null)
				return new fsData(null);
			Type type = instance.GetType();
			if (instance is UnityEngine.Object && !root)
			{
				// Engine objects are not portable; a reference to one is written as null.
				result.AddWarning("Not serializing the reference to " + type.Name);
				return new fsData(null);
			}
			if (instance is string || instance is char)
				return new fsData(instance.ToString());
			if (instance is bool)
				return new fsData(instance);
			if (type.IsEnum)
				return new fsData(instance.ToString());
			if (instance is float)
				return new fsData(double.Parse(((float)instance).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
			if (instance is double || instance is decimal)
				return new fsData(Convert.ToDouble(instance, CultureInfo.InvariantCulture));
			if (type.IsPrimitive)
				return new fsData(Convert.ToInt64(instance, CultureInfo.InvariantCulture));
			if (instance is IDictionary)
				return SerializeDictionary((IDictionary)instance, ref result);
			if (instance is IEnumerable)
			{
				List<fsData> list = new List<fsData>();
				Type elementType = ElementType(type);
				foreach (object item in (IEnumerable)instance)
					list.Add(Serialize(elementType, item, false, ref result));
				return new fsData(list);
			}
			// Each reference is written in full wherever it occurs, so an object reached twice is
			// read back as two separate copies; FullSerializer instead marks such objects with $id
			// and writes later occurrences as $ref.
			Dictionary<string, fsData> members = new Dictionary<string, fsData>();
			if (type != storageType && !type.IsValueType)
				members[TypeKey] = new fsData(type.FullName);
			foreach (MemberInfo member in Members(type))
				members[member.Name] = Serialize(MemberType(member), GetValue(member, instance), false, ref result);
			return new fsData(members);
		}

		fsData SerializeDictionary(IDictionary dictionary, ref fsResult result)
		{
			Type[] args = GenericArguments(dictionary.GetType(), typeof(IDictionary<,>));
			Type keyType = args != null ? args[0] : typeof(object);
			Type valueType = args != null ? args[1] : typeof(object);
			// Only string-typed keys give a JSON object here, so enum keys also go out as
			// Key/Value pairs; FullSerializer's dictionary converter uses an object whenever every
			// key serializes to a string, as enum names do.
			bool stringKeys = keyType == typeof(string);
			if (stringKeys)
			{
				Dictionary<string, fsData> members = new Dictionary<string, fsData>();
				foreach (DictionaryEntry entry in dictionary)
					members[(string)entry.Key] = Serialize(valueType, entry.Value, false, ref result);
				return new fsData(members);
			}
			// Other keys go as a list of Key/Value pairs.
			List<fsData> list = new List<fsData>();
			foreach (DictionaryEntry entry in dictionary)
			{
				Dictionary<string, fsData> pair = new Dictionary<string, fsData>();
				pair["Key"] = Serialize(keyType, entry.Key, false, ref result);
				pair["Value"] = Serialize(valueType, entry.Value, false, ref result);
				list.Add(new fsData(pair));
			}
			return new fsData(list);
		}

		object Deserialize(fsData data, Type type, object existing, ref fsResult result)
		{
			Type underlying = Nullable.GetUnderlyingType(type);
			if (data == null || data.IsNull)
				return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			if (underlying != null)
				type = underlying;
			object value = data.value;
			if (type == typeof(object))
				return Natural(data);
			if (type == typeof(string))
				return value is string ? value : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (type == typeof(char))
				return ((string)value)[0];
			if (type.IsEnum)
			{
				if (value is string)
					return Enum.Parse(type, (string)value);
				return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				if (value is string)
					value = double.Parse((string)value, CultureInfo.InvariantCulture);
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				List<fsData> items = NeedList(data);
				Array array = Array.CreateInstance(elementType, items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(Deserialize(items[i], elementType, null, ref result), i);
				return array;
			}
			if (typeof(IDictionary).IsAssignableFrom(type))
				return DeserializeDictionary(data, type, ref result);
			if (typeof(IList).IsAssignableFrom(type))
			{
				IList list = (IList)Create(type);
				Type elementType = ElementType(type);
				foreach (fsData item in NeedList(data))
					list.Add(Deserialize(item, elementType, null, ref result));
				return list;
			}
			Dictionary<string, fsData> members = data.Dictionary;
			if (members == null)
				throw new Exception("Expected an object for " + type.Name);
			fsData typeName;
			if (members.TryGetValue(TypeKey, out typeName) && typeName.value is string)
			{
				Type stored = FindType((string)typeName.value);
				if (stored != null && type.IsAssignableFrom(stored))
					type = stored;
			}
			object instance = existing != null && type.IsInstanceOfType(existing) ? existing : Create(type);
			foreach (MemberInfo member in Members(type))
			{
				fsData memberData;
				if (!members.TryGetValue(member.Name, out memberData))
					continue;
				try
				{
					SetValue(member, instance, Deserialize(memberData, MemberType(member), null, ref result));
				}
				catch (Exception e)
				{
					result.AddWarning("Could not read " + type.Name + "." + member.Name + ": " + e.Message);
				}
			}
			return instance;
		}

		object DeserializeDictionary(fsData data, Type type, ref fsResult result)
		{
			IDictionary dictionary = (IDictionary)Create(type);
			Type[] args = GenericArguments(type, typeof(IDictionary<,>));
			Type keyType = args != null ? args[0] : typeof(object);
			Type valueType = args != null ? args[1] : typeof(object);
			if (data.Dictionary != null)
			{
				foreach (KeyValuePair<string, fsData> pair in data.Dictionary)
				{
					object key = keyType.IsEnum ? Enum.Parse(keyType, pair.Key) : Convert.ChangeType(pair.Key, keyType == typeof(object) ? typeof(string) : keyType, CultureInfo.InvariantCulture);
					dictionary[key] = Deserialize(pair.Value, valueType, null, ref result);
				}
				return dictionary;
			}
			foreach (fsData item in NeedList(data))
			{
				Dictionary<string, fsData> pair = item.Dictionary;
				if (pair == null || !pair.ContainsKey("Key"))
					throw new Exception("Expected Key/Value pairs for " + type.Name);
				fsData valueData;
				pair.TryGetValue("Value", out valueData);
				dictionary[Deserialize(pair["Key"], keyType, null, ref result)] = Deserialize(valueData, valueType, null, ref result);
			}
			return dictionary;
		}

		// JSON values as plain objects, for members typed object.
		static object Natural(fsData data)
		{
			if (data.List != null)
			{
				List<object> list = new List<object>();
				foreach (fsData item in data.List)
					list.Add(Natural(item));
				return list;
			}
			if (data.Dictionary != null)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (KeyValuePair<string, fsData> pair in data.Dictionary)
					dictionary[pair.Key] = Natural(pair.Value);
				return dictionary;
			}
			return data.value;
		}

		static List<fsData> NeedList(fsData data)
		{
			if (data.List == null)
				throw new Exception("Expected a list");
			return data.List;
		}

		static object Create(Type type)
		{
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				throw new Exception("Cannot create the engine object " + type.Name + " from data");
			if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null || type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(name);
				if (type != null)
					return type;
			}
			return null;
		}

		static Type ElementType(Type type)
		{
			if (type.IsArray)
				return type.GetElementType();
			Type[] args = GenericArguments(type, typeof(IEnumerable<>));
			return args != null ? args[0] : typeof(object);
		}

		static Type[] GenericArguments(Type type, Type generic)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == generic)
				return type.GetGenericArguments();
			foreach (Type face in type.GetInterfaces())
				if (face.IsGenericType && face.GetGenericTypeDefinition() == generic)
					return face.GetGenericArguments();
			return null;
		}

		// Fields that are public or [SerializeField] and properties with a public getter and setter,
		// from the type and its bases; the engine's own base classes add none.
		static List<MemberInfo> Members(Type type)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			HashSet<string> names = new HashSet<string>();
			Assembly engine = typeof(UnityEngine.Object).Assembly;
			bool engineObject = typeof(UnityEngine.Object).IsAssignableFrom(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (engineObject && t.Assembly == engine)
					break;
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsDefined(typeof(CompilerGeneratedAttribute), false))
						continue;
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && names.Add(field.Name))
						members.Add(field);
				}
				foreach (PropertyInfo property in t.GetProperties(Declared))
				{
					if (property.GetIndexParameters().Length > 0)
						continue;
					MethodInfo getter = property.GetGetMethod(), setter = property.GetSetMethod();
					if (getter != null && setter != null && names.Add(property.Name))
						members.Add(property);
				}
			}
			return members;
		}

		static Type MemberType(MemberInfo member)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}

		static object GetValue(MemberInfo member, object instance)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.GetValue(instance) : ((PropertyInfo)member).GetValue(instance, null);
		}

		static void SetValue(MemberInfo member, object instance, object value)
		{
			FieldInfo field = member as FieldInfo;
			if (field != null)
				field.SetValue(instance, value);
			else
				((PropertyInfo)member).SetValue(instance, value, null);
		}
	}
}
