/*
 * Holds one event's saved progress together with values derived from its config. reloadData
 * restores it from a saved dictionary, and reloadDataByConfig starts it fresh from a config. Both
 * then call updateValue, which fills in the gold key, resource keys, unlock condition and rewards.
 * The derived values depend on whether the event is the main one. toDictionary writes back only
 * the saved fields, under the same keys reloadData reads, so derived values are rebuilt on each
 * load.
 */
using System.Collections.Generic;

public class EventData
{
    public int status;
    public int currentFoodId;
    public int enterCount;
    public bool enterLast;
    /// <summary>
    /// Set by the EventUIData constructor when a UI wrapper is built for this event; it is not
    /// saved by toDictionary.
    /// </summary>
    public EventUIData uiData = null;
    public int lastOfflineTime;
    public int offlineDuration;

    public int id { get; private set; }
    public EventConfig config { get; private set; }
    public bool isEvent { get; private set; }
    public int goldKey { get; private set; }
    public string goldObjectKey { get; private set; }
    public bool updateUnlockSystem { get; private set; }
    public string foodKey { get; private set; }
    public UnlockConditionConfig conditionConfig { get; private set; }
    public List<ObjectKeyCount> rewards { get; private set; }

    public bool isComingSoon
    {
        get
        {
            // True only for the event whose id is 4.
            return id == 4;
        }
    }

    public void reloadData(Dictionary<string, object> parameters, EventConfigRoot configRoot)
    {
        id = DictionaryConvert.intValue(parameters, "id", 0);
        status = DictionaryConvert.intValue(parameters, "status", 0);
        currentFoodId = DictionaryConvert.intValue(parameters, "currentFoodId", 0);
        enterCount = DictionaryConvert.intValue(parameters, "enterCount", 0);
        enterLast = DictionaryConvert.boolValue(parameters, "enterLast", false);
        lastOfflineTime = DictionaryConvert.intValue(parameters, "lastOfflineTime", 0);
        offlineDuration = DictionaryConvert.intValue(parameters, "offlineDuration", 0);
        // config and isEvent must be assigned before updateValue runs, because updateValue reads
        // both.
        config = configRoot.Events[id];
        isEvent = config.Key != EventUIData.EventTypeNameMain;
        updateValue();
    }

    public void reloadDataByConfig(EventConfig config)
    {
        this.config = config;
        isEvent = this.config.Key != EventUIData.EventTypeNameMain;
        this.id = this.config.Id;
        // Non-main events start locked and the main one starts unlocked; lastOfflineTime and
        // offlineDuration keep whatever values they already had.
        this.status = isEvent ? EventStatus.Lock : EventStatus.Unlock;
        currentFoodId = 0;
        enterCount = 0;
        enterLast = false;
        updateValue();
    }

    private void updateValue()
    {
        if (isEvent)
        {
            // Each event gets its own gold key offset from the main key 1; for example, id 3 gives
            // goldKey 5.
            goldKey = 2 + id;
            goldObjectKey = config.Key + "resourceGold";
            updateUnlockSystem = false;
            foodKey = config.Key + "food";
            conditionConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("event", id);
            rewards = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(config.RewardId);
        }
        else
        {
            goldKey = 1;
            goldObjectKey = "resourceGold";
            updateUnlockSystem = true;
            foodKey = "food";
            // The main event has no unlock condition or rewards, so code reading conditionConfig
            // or rewards must handle null here.
            conditionConfig = null;
            rewards = null;
        }
    }

    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("status", status);
        data.Add("id", id);
        data.Add("currentFoodId", currentFoodId);
        data.Add("enterCount", enterCount);
        data.Add("enterLast", enterLast);
        data.Add("lastOfflineTime", lastOfflineTime);
        data.Add("offlineDuration", offlineDuration);
        return data;
    }
}
