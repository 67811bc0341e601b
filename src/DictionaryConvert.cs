/*
 * Lookups that tolerate null: a null dictionary, null key or missing key gives the default. The
 * typed getters fetch the raw value and hand it with the default to ObjectConvert's converters.
 * addEntriesFromDictionary merges in place. copy and the value getters return new collections,
 * empty for a null dictionary.
 */
using System.Collections.Generic;

public static class DictionaryConvert
{
    public static bool isEmpty<K, V>(this Dictionary<K, V> dict)
    {
        return dict == null || dict.Count == 0;
    }

    public static V objectValue<K, V>(this Dictionary<K, V> dict, K key, V defaultValue = default(V))
    {
        V value;
        // The null-key check comes first because Dictionary.TryGetValue throws on a null key.
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return value;
    }

    // Protobuf map fields (MapField) are read the same way.
    public static V objectValue<K, V>(this IDictionary<K, V> dict, K key, V defaultValue = default(V))
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return value;
    }

    /// <summary>
    /// Returns null on a miss rather than default(V), so for int values a missing key is not passed
    /// on as a stored 0.
    /// </summary>
    private static object rawValue<K, V>(Dictionary<K, V> dict, K key)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    public static string stringValue<K, V>(this Dictionary<K, V> dict, K key, string defaultValue = null)
    {
        return ObjectConvert.toString(rawValue(dict, key), defaultValue);
    }

    public static int intValue<K, V>(this Dictionary<K, V> dict, K key, int defaultValue = 0)
    {
        return ObjectConvert.toInt(rawValue(dict, key), defaultValue);
    }

    public static long longValue<K, V>(this Dictionary<K, V> dict, K key, long defaultValue = 0)
    {
        return ObjectConvert.toLong(rawValue(dict, key), defaultValue);
    }

    public static float floatValue<K, V>(this Dictionary<K, V> dict, K key, float defaultValue = 0)
    {
        return ObjectConvert.toFloat(rawValue(dict, key), defaultValue);
    }

    public static bool boolValue<K, V>(this Dictionary<K, V> dict, K key, bool defaultValue = false)
    {
        return ObjectConvert.toBool(rawValue(dict, key), defaultValue);
    }

    public static Dictionary<string, object> dictionaryValue<K, V>(this Dictionary<K, V> dict, K key, Dictionary<string, object> defaultValue = null)
    {
        return ObjectConvert.toDictionary(rawValue(dict, key), defaultValue);
    }

    public static List<object> listValue<K, V>(this Dictionary<K, V> dict, K key, List<object> defaultValue = null)
    {
        return ObjectConvert.toList(rawValue(dict, key), defaultValue);
    }

    public static void addEntriesFromDictionary<K, V>(this Dictionary<K, V> dict, Dictionary<K, V> other)
    {
        if (dict == null || other == null)
        {
            return;
        }
        foreach (KeyValuePair<K, V> pair in other)
        {
            // Keys already present are overwritten: {a:1} merged with {a:2, b:3} becomes {a:2,
            // b:3}.
            dict[pair.Key] = pair.Value;
        }
    }

    public static Dictionary<K, V> copy<K, V>(this Dictionary<K, V> dict)
    {
        // A shallow copy: the entries are new, but values of reference types are the same objects.
        return dict == null ? new Dictionary<K, V>() : new Dictionary<K, V>(dict);
    }

    public static V[] getValues<K, V>(this Dictionary<K, V> dict)
    {
        return getValuesList(dict).ToArray();
    }

    public static List<V> getValuesList<K, V>(this Dictionary<K, V> dict)
    {
        // A snapshot of the values, so the dictionary can change while the list is walked.
        return dict == null ? new List<V>() : new List<V>(dict.Values);
    }
}
