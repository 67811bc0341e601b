/*
 * Parses JSON into plain dictionaries, lists and values when the requested type accepts them,
 * otherwise into a typed object through Json.NET, and serializes objects back to JSON. toPlain
 * walks the parsed token tree recursively.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class JsonParse
{
    // Objects and arrays come back as Dictionary<string, object> and List<object>, numbers as long or double.
    public static T DeserializeObject<T>(string json) where T : class
    {
        // Null or empty text gives null instead of a parse exception.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        JToken token = JToken.Parse(json);
        object value = toPlain(token);
        // When T is object or Dictionary<string, object>, the plain tree fits and is returned;
        // other types fall back to ToObject on the same token.
        if (value is T)
        {
            return (T)value;
        }
        return token.ToObject<T>();
    }

    public static string SerializeObject(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    private static object toPlain(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    dict[property.Name] = toPlain(property.Value);
                }
                return dict;
            case JTokenType.Array:
                List<object> list = new List<object>();
                foreach (JToken item in (JArray)token)
                {
                    list.Add(toPlain(item));
                }
                return list;
            case JTokenType.Null:
            case JTokenType.Undefined:
                return null;
            default:
                return ((JValue)token).Value;
        }
    }
}
