/*
 * Reads a splice entry: key uses stringValue's own default, while defaultValue becomes "" when
 * "default" is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSpliceObject
{
    public string key;
    public string defaultValue;

    public UnitSpliceObject(Dictionary<string, object> parameters)
    {
        this.key = DictionaryConvert.stringValue(parameters, "key");
        this.defaultValue = DictionaryConvert.stringValue(parameters, "default", "");
    }
}
