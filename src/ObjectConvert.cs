/*
 * Converts the loose values that JSON parsing produces, such as strings, boxed numbers,
 * dictionaries and lists, into typed values, returning the given default for null or unparsable
 * input. It also formats short number text and offers two reflection helpers. Strings are parsed
 * with the invariant culture, so "1.5" reads as 1.5 on any locale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public static class ObjectConvert
{
    /// <summary>
    /// Indexed by how many times the value was divided by 1000; entry 0 is never reached, because
    /// values below 1000 return early.
    /// </summary>
    private static readonly string[] MPUnits = { "", "K", "M", "B", "T" };

    public static bool isNull(object obj)
    {
        // Unity's overloaded equality makes a destroyed Unity object compare equal to null, so
        // such an object counts as null here.
        if (obj is UnityEngine.Object)
        {
            return (UnityEngine.Object)obj == null;
        }
        return obj == null;
    }

    public static string toString(this object obj, string defaultValue = null)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        // IConvertible values are formatted invariantly, so 1.5 becomes "1.5" and never "1,5".
        if (obj is IConvertible)
        {
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }
        return obj.ToString();
    }

    public static int toInt(this object obj, int defaultValue = 0)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is Enum)
        {
            return Convert.ToInt32(obj);
        }
        if (obj is string)
        {
            double value;
            if (double.TryParse((string)obj, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // The text is parsed as a double and truncated toward zero, so "3.9" gives 3 and
                // "-2.5" gives -2.
                return (int)value;
            }
            return defaultValue;
        }
        try
        {
            // Other values, such as long, double or bool, go through double; anything Convert
            // cannot handle gives the default.
            return (int)Convert.ToDouble(obj, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public static int toInt(this string str, int defaultValue = 0)
    {
        return toInt((object)str, defaultValue);
    }

    public static int toInt(this double value)
    {
        return (int)value;
    }

    public static long toLong(object obj, long defaultValue = 0)
    {
        // NaN marks a failed conversion and leads to defaultValue; any other number is truncated,
        // so "7.8" gives 7.
        double value = toDouble(obj, double.NaN);
        return double.IsNaN(value) ? defaultValue : (long)value;
    }

    public static float toFloat(object obj, float defaultValue = 0)
    {
        return (float)toDouble(obj, defaultValue);
    }

    public static double toDouble(object obj, double defaultValue = 0)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is string)
        {
            double value;
            if (double.TryParse((string)obj, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }
        try
        {
            return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public static bool toBool(this object obj, bool defaultValue = false)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is bool)
        {
            return (bool)obj;
        }
        if (obj is string)
        {
            // The text is trimmed and lower-cased, so " Yes " is true and a blank string is false.
            // Other text falls through to number parsing, where "2" gives true and "abc" gives
            // defaultValue.
            string str = ((string)obj).Trim().ToLowerInvariant();
            if (str == "true" || str == "yes")
            {
                return true;
            }
            if (str == "false" || str == "no" || str.Length == 0)
            {
                return false;
            }
        }
        return toDouble(obj, defaultValue ? 1 : 0) != 0;
    }

    public static Dictionary<string, object> toDictionary(this object obj, Dictionary<string, object> defaultValue = null)
    {
        if (obj is Dictionary<string, object>)
        {
            return (Dictionary<string, object>)obj;
        }
        // Other dictionaries are copied with their keys turned into strings; keys that become the
        // same string overwrite each other, and the last one wins.
        IDictionary dict = obj as IDictionary;
        if (dict == null)
        {
            return defaultValue;
        }
        Dictionary<string, object> result = new Dictionary<string, object>();
        foreach (DictionaryEntry entry in dict)
        {
            result[toString(entry.Key)] = entry.Value;
        }
        return result;
    }

    public static List<object> toList(object obj, List<object> defaultValue = null)
    {
        if (obj is List<object>)
        {
            return (List<object>)obj;
        }
        IEnumerable list = obj as IEnumerable;
        // Strings and dictionaries are enumerable, but they are not treated as lists.
        if (list == null || obj is string || obj is IDictionary)
        {
            return defaultValue;
        }
        List<object> result = new List<object>();
        foreach (object item in list)
        {
            result.Add(item);
        }
        return result;
    }

    // Gold and big counts as short text: 999, 1.23K, 45.6M, 789B, then aa, ab, ... after T.
    public static string toMPString(this double value)
    {
        // Values below 1000 are floored with no suffix, so 999.7 gives "999".
        if (value < 1000)
        {
            return Math.Floor(value).ToString(CultureInfo.InvariantCulture);
        }
        int unit = 0;
        while (value >= 1000)
        {
            value /= 1000;
            unit++;
        }
        string suffix;
        if (unit < MPUnits.Length)
        {
            suffix = MPUnits[unit];
        }
        else
        {
            int index = unit - MPUnits.Length;
            // After T the suffix is two letters counted from aa: unit 5, that is 10^15, gives aa,
            // and unit 6 gives ab.
            suffix = string.Empty + (char)('a' + index / 26 % 26) + (char)('a' + index % 26);
        }
        // Flooring keeps three significant digits: 1234 becomes 1.234 with unit 1, and 1.234 times
        // 100, floored and divided by 100, gives "1.23K".
        double digits = value < 10 ? 100 : (value < 100 ? 10 : 1);
        return (Math.Floor(value * digits) / digits).ToString(CultureInfo.InvariantCulture) + suffix;
    }

    public static T getStaticProperty<T>(Type type, string name)
    {
        PropertyInfo property = null;
        // Walks up the base types until one of them declares the property, so static properties
        // are found on ancestors as well.
        for (Type t = type; t != null && property == null; t = t.BaseType)
        {
            property = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        }
        if (property == null)
        {
            return default(T);
        }
        return (T)property.GetValue(null, null);
    }

    public static void invokeMethod(object obj, string methodName)
    {
        if (obj == null || string.IsNullOrEmpty(methodName))
        {
            return;
        }
        // Finds a public or non-public instance method by name and invokes it with no arguments;
        // an unknown name does nothing.
        MethodInfo method = obj.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (method != null)
        {
            method.Invoke(obj, null);
        }
    }
}
