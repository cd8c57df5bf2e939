/*
 * Turns a decoded Hashtable or ArrayList into a flat canonical string and hashes it into a
 * validation key. Hashtable keys are sorted ordinally before writing, so tables with equal content
 * give the same string whatever their internal order. Nested tables and lists are written
 * recursively in place.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class HashtableToHashString : UnityEngine.Object
{
    public HashtableToHashString()
    {
    }

    public static string genValidationKey(object result)
    {
        // Only these exact types match; a subclass of either, or any other value, logs a message
        // and returns null.
        if(result.GetType() == typeof(ArrayList))
        {
            return BRANELORSysUtil.genHash(logArraylist((ArrayList)result));
        }
        else if(result.GetType() == typeof(Hashtable))
        {
            return BRANELORSysUtil.genHash(logHashtable((Hashtable)result));
        }
        else
        {
            UnityEngine.Debug.Log("result is not a hashtable or arraylist");
            return null;
        }
    }

    public static string logArraylist(ArrayList result)
    {
        StringBuilder builder = new StringBuilder();

        // Every top-level element must be a Hashtable, since the foreach cast throws otherwise.
        foreach(Hashtable item in result)
        {
            addHashtableToString(builder, item);
        }

        // The built string is logged only in sandbox builds.
        if(AppConfig.isSandBox)
        {
            Debug.Log(builder.ToString());
        }
        return builder.ToString();
    }

    public static string logHashtable(Hashtable result)
    {
        StringBuilder builder = new StringBuilder();

        addHashtableToString(builder, result);

        if(AppConfig.isSandBox)
        {
            Debug.Log(builder.ToString());
        }	
        return builder.ToString();
    }

    public static void addHashtableToString(StringBuilder builder, Hashtable item)
    {
        ArrayList keyList = new ArrayList();

        // Every key must be a string, because both the comparer and the loop below cast to string.
        keyList.AddRange(item.Keys);
        keyList.Sort(GameDataKeyComparer.instance());

        foreach(string key in keyList)
        {
            object val = item[key];

            if (val is Hashtable)
            {
                // A nested value gets only its key and colon with no separator after it, so
                // {a:{b:1}} is written as a:b:1,.
                builder.AppendFormat("{0}:", key);
                addHashtableToString(builder, (Hashtable)val);
            }
            //arraylist
            else if (val is ArrayList)
            {
                builder.AppendFormat("{0}:", key);
                addArraylistToString(builder, (ArrayList)val);
            }
            else
            {
                // Leaf values are written with ToString, so {x:1,y:true} is written as
                // x:1,y:True,.
                builder.AppendFormat("{0}:{1},", key, val.ToString());
            }
        }
    }

    public static void addArraylistToString(StringBuilder builder, ArrayList result)
    {
        // Lists write no index or brackets, only each leaf followed by a comma, so [1,[2]] becomes
        // 1,2,.
        foreach (object item in result)
        {
            if(item is Hashtable)
            {
                addHashtableToString(builder, (Hashtable)item);
            }

            else if(item is ArrayList)
            {
                addArraylistToString(builder, (ArrayList)item);
            }

            else
            {
                string val = item.ToString();
                builder.AppendFormat("{0}", val.ToString());
                builder.Append(",");
            }
        }
    }
}
