/*
 * Stores one food instance as an instance id, a status, a food id and a source. The values are set
 * by a constructor or restored from a dictionary by ReloadData. toDictionary writes the same four
 * keys ReloadData reads, so the two round-trip.
 */
using System.Collections.Generic;

public class FoodCircleConfig
{
    public int level;
    public int circleCount;
    public int prevCircleDiff;
}

public class FoodData : IReloadData
{
    public int instanceId { get; private set; }
    public int status;
    public int id;
    public int source;

    public FoodData() { }

    /// <summary>
    /// Parameter order is instanceId, status, source and then id. This differs from the field
    /// order, and id defaults to 1 when omitted.
    /// </summary>
    public FoodData(int instanceId, int status, int source, int id = 1)
    {
        this.instanceId = instanceId;
        this.status = status;
        this.id = id;
        this.source = source;
    }
    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("instanceId", instanceId);
        data.Add("status", status);
        data.Add("id", id);
        data.Add("source", source);
        return data;
    }

    public ObjectConfig GetObjectData { get; private set;}
    public long count { get; private set;}
    public bool CheckEnough(long cost)
    {
        return true;
    }

    public long GetLackCount(long cost)
    {
        return 0;
    }

    public Dictionary<string, object> Data { get; private set;}

    public void ReloadData(Dictionary<string, object> data)
    {
        // Keeps the raw dictionary in Data; any missing key below reads as 0.
        Data = data;
        this.instanceId = DictionaryConvert.intValue(data,"instanceId",0);
        this.status = DictionaryConvert.intValue(data,"status",0);
        this.id = DictionaryConvert.intValue(data,"id",0);
        this.source = DictionaryConvert.intValue(data,"source",0);
    }
}
