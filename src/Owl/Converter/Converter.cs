/*
 * Turns any object graph into a JSON string by recursive reflection, without an external JSON
 * library. ToJson creates one StringBuilder and hands it to WriteValue, which picks a branch by
 * runtime type and calls itself for every nested element, dictionary value or field. WriteString
 * quotes and escapes every string value and key. SetUtils and JsonMiniConverter have no effect on
 * the output.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

using UnityEngine;

namespace Owl.Converter
{
    public class Converter
    {
        

        public Converter()
        {
            
        }

        /// <summary>
        /// Picks the JSON backend. There is one backend, the writer below, so nothing changes.
        /// </summary>
        public static void SetUtils(object utils)
        {
        }

        /// <summary>
        /// JSON of obj: its public fields in declaration order, nested objects, arrays and lists
        /// as arrays, dictionaries as objects, enums by name, numbers in invariant culture.
        /// </summary>
        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder();
            WriteValue(sb, obj);
            return sb.ToString();
        }

        /// <summary>
        /// The order of the checks matters. string comes before IEnumerable, or "ab" would become
        /// ["a","b"]. Enum comes early, or it would reach the field branch. bool comes before
        /// IsPrimitive, or true would print as True. IDictionary comes before IEnumerable, or its
        /// entries would go out as an array. Example: a Hashtable {x=1.5} yields {"x":1.5}.
        /// </summary>
        static void WriteValue(StringBuilder sb, object value)
        {
            if (value == null)
                sb.Append("null");
            else if (value is string || value is char || value is Enum)
                WriteString(sb, value.ToString());
            else if (value is bool)
                sb.Append((bool)value ? "true" : "false");
            else if (value.GetType().IsPrimitive || value is decimal)
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is IDictionary)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in (IDictionary)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    // Keys go through ToString, so keys 1 and "1" in the same Hashtable both
                    // become "1" and the output holds a duplicate name.
                    WriteString(sb, e.Key.ToString());
                    sb.Append(':');
                    WriteValue(sb, e.Value);
                }
                sb.Append('}');
            }
            else if (value is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteValue(sb, item);
                }
                sb.Append(']');
            }
            else
            {
                sb.Append('{');
                bool first = true;
                // Only public instance fields are written; properties and non-public fields are
                // skipped, so an object with no public fields gives {}.
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, f.Name);
                    sb.Append(':');
                    WriteValue(sb, f.GetValue(value));
                }
                sb.Append('}');
            }
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    public class JsonMiniConverter{
        public JsonMiniConverter()
        {
            
        }
        /// <summary>
        /// Static and settable from anywhere; nothing in this file reads it.
        /// </summary>
        public static object instance { get; set; }
    }
}
