/*
 * Holds a cooldown length and whether it is running, both refilled from a dictionary by
 * ReloadData.
 */
using System.Collections.Generic;

public class CooldownData
{
    public int cooldown { get; set; }
    public bool cooldowning { get; set; }

    public void ReloadData(Dictionary<string, object> data)
    {
        cooldown = DictionaryConvert.intValue(data, "cooldown");
        cooldowning = DictionaryConvert.boolValue(data, "cooldowning");
    }
}
