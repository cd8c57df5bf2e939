// Stand-in for Prime31's ResultLogger: prints objects, tables and lists, nested, to the log.
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds one log entry. Dictionaries and non-string lists nest, indented one tab per depth, and
/// any other value prints through ToString, with null printed as "null".
/// </summary>
public static class ResultLogger
{
	public static void logObject(object result)
	{
		StringBuilder sb = new StringBuilder();
		append(sb, result, 0);
		Debug.Log(sb.ToString());
	}

	public static void logHashtable(Hashtable result)
	{
		logObject(result);
	}

	static void append(StringBuilder sb, object value, int depth)
	{
		string indent = new string('\t', depth);
		IDictionary dict = value as IDictionary;
		if (dict != null)
		{
			sb.Append("{\n");
			foreach (DictionaryEntry e in dict)
			{
				sb.Append(indent).Append('\t').Append(e.Key).Append(": ");
				append(sb, e.Value, depth + 1);
				sb.Append('\n');
			}
			sb.Append(indent).Append('}');
			return;
		}
		IList list = value as IList;
		if (list != null && !(value is string))
		{
			sb.Append("[\n");
			foreach (object item in list)
			{
				sb.Append(indent).Append('\t');
				append(sb, item, depth + 1);
				sb.Append('\n');
			}
			sb.Append(indent).Append(']');
			return;
		}
		sb.Append(value == null ? "null" : value.ToString());
	}
}
