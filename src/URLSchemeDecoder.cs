/*
 * Fills URL parts from a dictionary of components that are already split apart, and parses the
 * query string into name/value pairs. Each call to reload replaces every field.
 */
using System.Collections.Generic;
using UnityEngine;

public class URLSchemeDecoder
{
    public string scheme;
    public string host;
    public string query;
    public string path;
    public Dictionary<string, string> parameters;

    public void reload(Dictionary<string, object> data)
    {
        scheme = DictionaryConvert.stringValue(data, "scheme", null);
        host = DictionaryConvert.stringValue(data, "host", null);
        query = DictionaryConvert.stringValue(data, "query", null);
        string tempPath = DictionaryConvert.stringValue(data, "path", null);
        // Drops the first character of the path, so "/shop/item" becomes "shop/item"; a null or
        // empty path becomes an empty string.
        if(!string.IsNullOrEmpty(tempPath)&&tempPath.Length>0)
            path = tempPath.Substring(1);
        else
            path = string.Empty;
        parameters = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(query))
        {
            // For "a=1&b&c=x=y" this yields a="1" and c="x=y": b has no '=' and is skipped, the
            // split stops at the first '=', and a repeated key keeps its last value. Values are
            // not URL-decoded.
            string[] parms = query.Split(new char[] { '&' });
            if (parms != null)
            {
                foreach (string parmStr in parms)
                {
                    string[] parm = parmStr.Split(new char[] { '=' }, 2);
                    if (parm.Length < 2)
                        continue;
                    parameters[parm[0]] = parm[1];
                }
            }
        }
        
    }
}
