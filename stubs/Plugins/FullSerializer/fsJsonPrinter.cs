// Stand-in for FullSerializer's fsJsonPrinter: an fsData tree as JSON text.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FullSerializer
{
	public static class fsJsonPrinter
	{
		public static string CompressedJson(fsData data)
		{
			StringBuilder builder = new StringBuilder();
			Print(data, builder);
			return builder.ToString();
		}

		static void Print(fsData data, StringBuilder builder)
		{
			object value = data == null ? null : data.value;
			if (value == null)
				builder.Append("null");
			else if (value is bool)
				builder.Append((bool)value ? "true" : "false");
			else if (value is long)
				builder.Append(((long)value).ToString(CultureInfo.InvariantCulture));
			else if (value is double)
				PrintDouble((double)value, builder);
			else if (value is string)
				PrintString((string)value, builder);
			else if (value is List<fsData>)
			{
				builder.Append('[');
				List<fsData> list = (List<fsData>)value;
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
						builder.Append(',');
					Print(list[i], builder);
				}
				builder.Append(']');
			}
			else
			{
				builder.Append('{');
				bool first = true;
				foreach (KeyValuePair<string, fsData> pair in (Dictionary<string, fsData>)value)
				{
					if (!first)
						builder.Append(',');
					first = false;
					PrintString(pair.Key, builder);
					builder.Append(':');
					Print(pair.Value, builder);
				}
				builder.Append('}');
			}
		}

		// JSON has no NaN or infinities: those go as strings, which the reader turns back into numbers.
		static void PrintDouble(double value, StringBuilder builder)
		{
			string text = value.ToString("R", CultureInfo.InvariantCulture);
			if (double.IsNaN(value) || double.IsInfinity(value))
				PrintString(text, builder);
			else
				builder.Append(text);
		}

		static void PrintString(string text, StringBuilder builder)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					default:
						if (c < ' ')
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
