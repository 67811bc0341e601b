/*
 * Records a food id and its source, with a dictionary round trip through ReloadData and
 * toDictionary. Missing keys load as 0.
 */
using System.Collections.Generic;

public class FoodProduceData
{
    public int id;
    public int source;
    /// <summary>
    /// Not written by toDictionary or read by ReloadData, so it does not survive a save and reload.
    /// </summary>
    public bool deleteLater = false;

    public FoodProduceData()
    { }

    public FoodProduceData(int id, int source)
    {
        this.id = id;
        this.source = source;
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        this.id = DictionaryConvert.intValue(data, "id", 0);
        this.source = DictionaryConvert.intValue(data, "source", 0);
    }

    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", id);
        data.Add("source", source);
        return data;
    }
}
