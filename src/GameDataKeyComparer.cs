/*
 * Sorts keys by ordinal string comparison, independent of culture, and each compared object must
 * be a string.
 */
using System.Collections;
using UnityEngine;

public class GameDataKeyComparer : IComparer
{
    public GameDataKeyComparer()
    {
    }

    int IComparer.Compare(object a, object b)
    {
        int result = string.CompareOrdinal((string)a, (string)b);

        return result;
    }

    public static IComparer instance()
    {
        return new GameDataKeyComparer();
    }
}
