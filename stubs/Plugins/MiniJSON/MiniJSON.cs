// Stand-in for the MiniJSON helper in namespace DorroRix: JSON text to Hashtable/ArrayList/double/string/bool/null and back.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace DorroRix
{
	public class MiniJSON
	{
		// Objects become Hashtable, arrays ArrayList, numbers double; invalid JSON gives null.
		public static object jsonDecode(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Decode(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public static string jsonEncode(object json)
		{
			StringBuilder builder = new StringBuilder();
			return Encode(json, builder) ? builder.ToString() : null;
		}

		static object Decode(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = Decode(property.Value);
					return table;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(Decode(item));
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static bool Encode(object value, StringBuilder builder)
		{
			if (value == null)
			{
				builder.Append("null");
				return true;
			}
			if (value is string || value is char)
			{
				EncodeString(value.ToString(), builder);
				return true;
			}
			if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
				return true;
			}
			if (value is IDictionary)
			{
				builder.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (!first)
						builder.Append(',');
					first = false;
					EncodeString(entry.Key.ToString(), builder);
					builder.Append(':');
					if (!Encode(entry.Value, builder))
						return false;
				}
				builder.Append('}');
				return true;
			}
			if (value is IList)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
						builder.Append(',');
					first = false;
					if (!Encode(item, builder))
						return false;
				}
				builder.Append(']');
				return true;
			}
			if (value is IConvertible && IsNumber(value))
			{
				builder.Append(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
				return true;
			}
			return false;
		}

		static bool IsNumber(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		static void EncodeString(string text, StringBuilder builder)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ' || c > '~')
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						else
							builder.Append(c);
						break;
				}
			}
			builder.Append('"');
		}
	}
}
