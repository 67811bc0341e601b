/*
 * Live state of one resource (count and the time it becomes full), merged from dictionaries, with
 * helpers to check costs and work out cooldown recovery against NTPManger time. ReloadData must
 * run first, because Limit, Url and the recovery methods all read Config, which it fetches by Id.
 */
using System.Collections.Generic;
using UnityEngine;


public class ResourceData : IObjectCount, IReloadData, IObject
{
    public int Id { get; private set; }
    public double Count { get; private set; }
    public int FullTime { get; private set; }

    public ResourceConfig Config { get; private set; }

    /// <summary>
    /// Returns ShowCount, which is Count.
    /// </summary>
    public double count { get { return ShowCount;}}

    public const int ResourceGold = 1;
    public const int ResourceGem = 2;

    public const int Event1ResourceGold = 3;
    public const int Event2ResourceGold = 4;
    public const int Event3ResourceGold = 5;
    public const int Event4ResourceGold = 6;


    private Dictionary<string, object> _data = new Dictionary<string, object>();

    public Dictionary<string, object> Data { get { return _data; } }

    public long Limit
    {
        get { return Config.Limit; }
    }

    public int RemainingTime
    { 
        get { return Mathf.Max(0, FullTime - NTPManger.Instance.time); }
    }

    public double ShowCount
    {
        get { return Count; }
    }

    public string Url
    {
        get { return Config.FullUrl; }
    }

    public ObjectConfig GetObjectData
    {
        get { return Config.ObjectConfig; }
    }

    
    public void ReloadData(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data))
            return;

        // Merges into _data, so keys absent from data keep their earlier values.
        DictionaryConvert.addEntriesFromDictionary<string, object>(_data, data);
        Id = DictionaryConvert.intValue(_data, "id");
        Count = ObjectConvert.toDouble(DictionaryConvert.objectValue(_data, "count"));
        FullTime = DictionaryConvert.intValue(_data, "fullTime");
        Config = DataHandler<ResourceDataHandler>.Instance.GetCacheConfig(Id);
    }

    public void ReloadCount(double count)
    {
        Count = count;
        _data["count"] = count;
    }

    public bool CheckEnough(double cost)
    {
        return GetLackCount(cost) <= 0;
    }

    public double GetLackCount(double cost) 
    {
        return Mathd.Max(0, cost - ShowCount);
    }

    public int RecoverTimes(double count)
    {
        // Steps needed to reach Limit, rounded up and never below 0; e.g. Limit 10, count 7,
        // CooldownCount 2 gives 1.5, rounded to 2.
        int times = Mathf.CeilToInt((float)(Limit - count) / Config.CooldownCount);
        return Mathf.Max(0, times);
    }

    public int NextTime()
    {
        // The last step lands at FullTime, so the next one is (steps - 1) cooldowns earlier; e.g.
        // FullTime 1000, Cooldown 60 and 2 steps gives 940.
        int nextTime = FullTime - Mathf.Max(0, (RecoverTimes(Count) - 1)) * Config.Cooldown;
        return Mathf.Max(0, nextTime);
    }

    public int NextRemainingTime()
    {
        int nextTime = NextTime();
        return Mathf.Max(0, nextTime - NTPManger.Instance.time);
    }

    public double CheckRecover()
    {
        // With no cooldown there is no recovery, and a full resource needs none.
        if (Config.Cooldown == 0)
        {
            return Count;
        }

        if (Count >= Limit)
        {
            return Count;
        }

        // Estimates the count now without changing Count: outstanding steps are (FullTime - now) /
        // Cooldown and recovered is (steps needed - outstanding) * CooldownCount, capped at Limit;
        // e.g. Limit 10, Count 7, CooldownCount 2, Cooldown 60, 30 before FullTime: 2 needed, 0.5
        // outstanding, 3 recovered, result 10.
        float recoverTimes = (float)(FullTime - NTPManger.Instance.time) / (float)Config.Cooldown;
        recoverTimes = Mathf.Max(0f, recoverTimes);

        float recoverCount = (RecoverTimes(Count) - recoverTimes) * Config.CooldownCount;
        recoverCount = Mathf.Min((float)Limit, recoverCount);

        double after = Count + recoverCount;
        after = Mathd.Min(Limit, after);
        return after;

    }

    public Dictionary<string, object> toDictionary()
    {
        var dict = new Dictionary<string, object>();
        dict.Add("id", Id);
        dict.Add("count", Count);

        return dict;
    }
}
