/*
 * Reads list elements with bounds checks, where a null list or an index outside 0 to Count-1 gives
 * the default. The string and dictionary forms pass the element through ObjectConvert, so a null
 * element also ends at their defaultValue.
 */
using System.Collections.Generic;

public static class ListConvert
{
    public static T objectValue<T>(this List<T> list, int index, T defaultValue = default(T))
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return defaultValue;
        }
        return list[index];
    }

    public static string stringValue<T>(this List<T> list, int index, string defaultValue = null)
    {
        return ObjectConvert.toString(objectValue(list, index), defaultValue);
    }

    public static Dictionary<string, object> dictionaryValue<T>(this List<T> list, int index, Dictionary<string, object> defaultValue = null)
    {
        return ObjectConvert.toDictionary(objectValue(list, index), defaultValue);
    }
}
