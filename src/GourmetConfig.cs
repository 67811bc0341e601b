/*
 * Loads the rotation timing and an ordered list of entries from a config dictionary. Each
 * GourmetConfig parses one of two entry kinds. Reward entries hold per-step reward lists built
 * from ranges of reward ids, with separate ads and no-ads ranges. MultipleGold entries hold a gold
 * multiplier and a duration, again for the ads and no-ads cases. Callers pick an entry either by a
 * wrapping index or by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class GourmetConfigGather
{
    public Dictionary<string, object> Config { get; private set;}
    public float interval { get; private set; }
    public float stayTime { get; private set; }
    public List<GourmetConfig> list { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        Config = config;
        interval = DictionaryConvert.floatValue(Config, "interval", 0);
        stayTime = DictionaryConvert.floatValue(Config, "stayTime", 0);
        // The list is rebuilt on each reload; if "list" is absent it stays empty.
        list = new List<GourmetConfig>();
        List<object> objectList = DictionaryConvert.listValue(Config, "list", null);
        if (objectList != null)
        {
            foreach (object item in objectList)
            {
                GourmetConfig config1 = new GourmetConfig();
                config1.ReloadConfig(item.toDictionary());
                list.Add(config1);
            }
        }
    }

    public GourmetConfig getGourmetConfig(int index)
    {
        // Wraps the index around the list: with 3 entries, index 7 picks entry 1. The list must be
        // non-empty, since modulo by zero throws, and the index must not be negative.
        return list[index % list.Count];
    }

    public GourmetConfig getGourmetConfigById(int id)
    {
        // Returns null when no entry has this id.
        return list.Find(x => x.id == id);
    }
}

public class GourmetConfig
{
    public const string Reward = "reward";
    public const string MultipleGold = "multipleGold";
    public int id { get; private set; }
    public string type { get; private set; }
    public List<ObjectKeyCount>[] adsRewards;
    public List<ObjectKeyCount>[] noAdsRewards;
    public float adsMultiple { get; private set; }
    public float adsDuration { get; private set; }
    public float noAdsMultiple { get; private set; }
    public float noAdsDuration { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        id = DictionaryConvert.intValue(config, "id", 0);
        type = DictionaryConvert.stringValue(config, "type", null);
        if (type == Reward)
        {
            List<List<ObjectKeyCount>> list1 = new List<List<ObjectKeyCount>>();
            Dictionary<string, object> adsDic = DictionaryConvert.dictionaryValue(config, "ads", null);
            int minId = DictionaryConvert.intValue(adsDic, "minId", 0);
            int maxId = DictionaryConvert.intValue(adsDic, "maxId", 0);
            // The range is inclusive. minId 5 and maxId 7 load three lists stored at indexes 0 to
            // 2, and missing bounds both default to 0, giving one list for reward id 0.
            for (int i = minId; i <= maxId; ++i)
            {
                list1.Add(ConfigHandler<RewardDataHandler>.Instance.GetRewardList(i));
            }
            adsRewards = list1.ToArray();

            List<List<ObjectKeyCount>> list2 = new List<List<ObjectKeyCount>>();
            Dictionary<string, object> noAdsDic = DictionaryConvert.dictionaryValue(config, "noAds", null);
            int minId2 = DictionaryConvert.intValue(noAdsDic, "minId", 0);
            int maxId2 = DictionaryConvert.intValue(noAdsDic, "maxId", 0);
            for (int i = minId2; i <= maxId2; ++i)
            {
                list2.Add(ConfigHandler<RewardDataHandler>.Instance.GetRewardList(i));
            }
            noAdsRewards = list2.ToArray();
        }
        else if (type == MultipleGold)
        {
            var adsDic = DictionaryConvert.dictionaryValue(config, "ads", null);
            adsMultiple = DictionaryConvert.floatValue(adsDic, "multiple", 0);
            adsDuration = DictionaryConvert.floatValue(adsDic, "duration", 0);

            var noAdsDic = DictionaryConvert.dictionaryValue(config, "noAds", null);
            noAdsMultiple = DictionaryConvert.floatValue(noAdsDic, "multiple", 0);
            noAdsDuration = DictionaryConvert.floatValue(noAdsDic, "duration", 0);
        }

    }

    /// <summary>
    /// Valid only for reward-type entries, since the arrays are null otherwise.
    /// </summary>
    public List<ObjectKeyCount> getRewards(bool ads, int currentId, int maxId)
    {
        List<ObjectKeyCount>[] list = ads ? adsRewards : noAdsRewards;
        // currentId counts from 1 and is clamped into the array. With 3 lists, currentId 1 picks
        // index 0, currentId 10 picks index 2, and currentId 0 also picks index 0.
        return list[Mathf.Clamp(currentId - 1, 0, list.Length - 1)];
    }
}
