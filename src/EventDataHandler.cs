/*
 * Keeps the player's event records, merging saved state with the event table and tracking time
 * spent offline per event. On user-data load, saved entries are rebuilt first, each configured
 * event without a saved entry is then created from its config, and the result feeds two arrays and
 * the linked chef statuses; the table must already be parsed into configRoot by then.
 * updateLastOfflineTime stamps a leave time and updateOfflineDuration later folds the elapsed span
 * into offlineDuration, both persisting through SaveCacheData.
 */
using System.Collections.Generic;
using Config;
using Google.Protobuf.Collections;
using UnityEngine;

public sealed class EventDataHandler : DataHandler<EventDataHandler>
{
    /// <summary>
    /// Keyed by event id; holds both saved and config-created entries, one per id.
    /// </summary>
    private Dictionary<int, EventData> _eventDatas;

    public EventConfigRoot configRoot { get; private set; }
    /// <summary>
    /// Only entries whose isEvent is true; allEventDataList below holds every entry.
    /// </summary>
    public EventData[] eventDataList { get; private set; }
    public EventData[] allEventDataList { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "event.bytes";
        _tableName = "event";
        isProtobuf = true;
        _eventDatas = new Dictionary<int, EventData>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        configRoot = EventConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        // Saved entries go in first, so the config loop below keeps their state and only fills ids
        // the save lacks.
        var eventList = DictionaryConvert.listValue<string, object>(_userData, "list");
        if (eventList != null)
            foreach (var item in eventList)
            {
                var eventData = new EventData();
                eventData.reloadData(ObjectConvert.toDictionary(item), configRoot);
                _eventDatas[eventData.id] = eventData;
            }

        foreach (var config in configRoot.Events)
        {
            EventData data;
            if (_eventDatas.TryGetValue(config.Id, out data)) continue;

            data = new EventData();
            data.reloadDataByConfig(config);
            _eventDatas[data.id] = data;
        }

        var eventTypeDatas = new List<EventData>();
        foreach (var pair in _eventDatas)
            if (pair.Value.isEvent)
                eventTypeDatas.Add(pair.Value);
        eventDataList = eventTypeDatas.ToArray();
        allEventDataList = DictionaryConvert.getValues(_eventDatas);

        // Syncs each chef tied to a listed event: an Unlock event puts the chef in Unlocking, a
        // Close event puts it in Unlock, and other statuses leave the chef as is; the break stops
        // at the first event whose id matches.
        var chefDatas = DataHandler<ChefDataHandler>.Instance.chefDatas;
        foreach (var chefPair in chefDatas)
            foreach (var eventData in eventDataList)
                if (eventData.id == chefPair.Value.Config.eventId)
                {
                    if (eventData.status == EventStatus.Unlock)
                        chefPair.Value.status = ChefStatus.Unlocking;
                    else if (eventData.status == EventStatus.Close) chefPair.Value.status = ChefStatus.Unlock;
                    break;
                }

        DataHandler<ChefDataHandler>.Instance.updateMutiplyGold();
        updateOfflineDuration(); //计算离线时间
    }


    public override void CleanCacheData()
    {
        _eventDatas.Clear();
    }

    public override void SaveCacheData()
    {
        // Every entry is written, including config-created ones that were never changed.
        var eventList = new List<object>();
        foreach (var pair in _eventDatas)
            eventList.Add(pair.Value.toDictionary());

        _userData["list"] = eventList;

        base.SaveCacheData();
    }

    public bool unlockEventById(int id)
    {
        // Throws KeyNotFoundException for an id not in _eventDatas.
        return unlockEvent(_eventDatas[id]);
    }

    public bool unlockEvent(EventData eventData)
    {
        // Returns false and changes nothing for coming-soon events or any event not currently
        // Lock; only Lock moves to Unlock.
        if (eventData.isComingSoon)
            return false; //需要冻结
        if (eventData.status != EventStatus.Lock) return false;

        eventData.status = EventStatus.Unlock;
        return true;
    }

    public EventData getEventData(string key)
    {
        // Linear scan; returns the first entry whose config key matches, or null.
        foreach (var pair in _eventDatas)
            if (pair.Value.config.Key == key)
                return pair.Value;
        return null;
    }

    public void cleanUIData()
    {
        foreach (var pair in _eventDatas)
            pair.Value.uiData = null;
    }

    /// <summary>
    /// 离线时间重置
    /// 上次离线时间为0，应该是不存在这个状态的
    /// 计算方式
    /// 1、离线时间算到当前到下个离线事件的上一个离线点之前，中间结算的部分，在上一个离线点时，结算。
    /// </summary>
    public void updateOfflineDuration()
    {
        // Null until OnLoadUserData has built the arrays, so calls before loading do nothing.
        if (allEventDataList == null)
            return;

        var currentTime = NTPManger.Instance.time;
        foreach (var eventData in allEventDataList)
        {
            // Events never entered are skipped and keep their values.
            if (eventData.enterCount == 0) continue;

            var lastOfflineTime = eventData.lastOfflineTime;
            // A zero stamp means no leave time is recorded, so the elapsed span becomes zero; e.g.
            // stamp 1000 and current 1600 add 600, while stamp 0 adds nothing.
            if (lastOfflineTime == 0)
                lastOfflineTime = currentTime;
            eventData.offlineDuration += currentTime - lastOfflineTime;
            // Clearing the stamp makes a second call before the next updateLastOfflineTime add
            // zero instead of counting the same span twice.
            eventData.lastOfflineTime = 0;
            Debug.Log(
                $"EventDataHandler.updateOfflineDuration:event.{eventData.config.Key}, offlineDuration.{eventData.offlineDuration}, lastOfflineTime.{eventData.lastOfflineTime}");
        }

        SaveCacheData();
    }

    /// <summary>
    /// 更新离线时间
    /// </summary>
    public void updateLastOfflineTime()
    {
        if (allEventDataList == null)
            return;

        var currentTime = NTPManger.Instance.time;
        foreach (var eventData in allEventDataList)
        {
            if (eventData.enterCount == 0) continue;
            // The stamp is read back by updateOfflineDuration; each event's running
            // offlineDuration is not touched here.
            eventData.lastOfflineTime = currentTime;
            Debug.Log(
                $"EventDataHandler.updateLastOfflineTime:event.{eventData.config.Key}, offlineDuration.{eventData.offlineDuration}, lastOfflineTime.{eventData.lastOfflineTime}");
        }

        SaveCacheData();
    }
}
