/*
 * Defines chef configs, saved chef state and chef display data. ChefConfig parses one chef's cost,
 * gold bonus, type and linked event id. ChefData holds the saved id and status, either restored
 * from a dictionary or started from a config. ChefUIData formats a ChefData for display and reads
 * its Config, which therefore must be set first.
 */
#region
using UnityEngine;
using System.Collections.Generic;
#endregion

public class ChefType
{
    public const int None = 0;
    public const int Resource = 1;
    public const int Event = 2;
}

public class ChefConfig
{
    public Dictionary<string, object> Config { get; private set;}
    public int id { get; private set; }
    public List<ObjectKeyCount> costList { get; private set; }
    public float multipleGold { get; private set; }
    public int type { get; private set; }
    public int eventId { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        Config = config;
        id = DictionaryConvert.intValue(Config, "id", 0);
        costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(DictionaryConvert.intValue(Config, "costId", 0));
        multipleGold = DictionaryConvert.floatValue(Config, "multipleGold", 0);
        var typeString = DictionaryConvert.stringValue(Config, "type", null);
        // Any type string other than "event" becomes Resource, so ReloadConfig never yields
        // ChefType.None.
        type = typeString == "event" ? ChefType.Event : ChefType.Resource;
        eventId = DictionaryConvert.intValue(config, "eventId", 0);
    }
}

public class ChefStatus
{
    public const int None = 0;
    public const int Lock = 1;
    public const int Unlocking = 2;
    public const int Unlock = 3;
}

public class ChefData
{
	public ChefConfig Config;
    public int id { get; private set; }
    public int status;

    /// <summary>
    /// Restores only id and status; Config is left as it was and must be assigned before a
    /// ChefUIData is built from this data.
    /// </summary>
    public void reloadDataByData(Dictionary<string, object> config)
    {
        id = DictionaryConvert.intValue(config, "id", 0);
        status = DictionaryConvert.intValue(config, "status", 0);
    }

    public void reloadDataByConfig(ChefConfig config)
    {
        Config = config;
        id = Config.id;
        // Event chefs start locked and all other chefs start as Unlocking.
        status = Config.type == ChefType.Event ? ChefStatus.Lock : ChefStatus.Unlocking;
    }

    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", id);
        data.Add("status", status);
        return data;
    }
}

public class ChefUIData
{
	private EducationData mainData;
    public ChefData data;
    private int id;

    public string idString;
    public string name;
    public string desc;
    public string rateString;
    public double gem;
    public string gemString;
    public bool needPlayeAni;
    public bool isUnlock
    {
        get
        {
            // Only the Unlock status counts; Unlocking and Lock both read as not unlocked.
            return data.status == ChefStatus.Unlock;
        }
    }
    public ObjectConfig objectConfig;

    public ChefUIData(ChefData data, EducationData mainData)
    {
        this.mainData = mainData;
        this.data = data;
        id = data.id;
        idString = id.ToString();
        // The cast truncates toward zero, so multipleGold 0.25 gives "+25%" and 0.159 gives
        // "+15%".
        rateString = string.Format("+{0}%", (int)(this.data.Config.multipleGold * 100));
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("chef" + id);
        name = Common.LocalizedStringForKey(objectConfig.Title, true);
        desc = Common.LocalizedStringForKey(objectConfig.Desc, true);
        // The gem price is the first cost entry's count, so costList must contain at least one
        // entry.
        gem = this.data.Config.costList[0].Count;
        gemString = gem.ToString();
    }
}
