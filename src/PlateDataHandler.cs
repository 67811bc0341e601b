/*
 * Holds the plate slots. A protobuf config supplies the slot count and a per-level count table,
 * and saved user data supplies each slot's state. OnLoadConfig must run before OnLoadUserData,
 * because OnLoadUserData sizes the slot array from ConfigRoot.MaxCount. It then fills the slots
 * from the saved "list", or leaves them all locked when there is none, and builds
 * plateCountConfigs from the count table. SaveCacheData writes every slot back as a list.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class PlateDataHandler : DataHandler<PlateDataHandler>
{
    public const string SystemName = "plate";

    /// <summary>
    /// Keyed by user level, from 1 up to the user's maximum level, and rebuilt on each user data
    /// load.
    /// </summary>
    public Dictionary<int, PlateCountConfig> plateCountConfigs;

    public PlateData[] plateDatas { get; private set; }

    public PlateConfigRoot ConfigRoot { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "plate.bytes";
        _tableName = SystemName;

        hasTableExtraPrefix = true;
        hasConfigExtraPrefix = true;
        isProtobuf = true;
        plateCountConfigs = new Dictionary<int, PlateCountConfig>();
    }

    public override void CleanCacheData()
    {
        plateDatas = null;
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("resource");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        ConfigRoot = PlateConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        // Slot ids are 1-based, so slot id n lives at index n - 1.
        plateDatas = new PlateData[ConfigRoot.MaxCount];
        List<object> listObject = DictionaryConvert.listValue(_userData, "list");
        if (listObject == null)
        {
            for (int id = 0; id < plateDatas.Length; id++)
            {
                PlateData plateData = new PlateData(id + 1, PlateStatus.Lock, 0);
                plateDatas[id] = plateData;
            }
        }
        else
        {
            for (int i = 0, len = listObject.Count; i < len; i++)
            {
                object obj = listObject[i];

                PlateData plateData = new PlateData();
                plateData.ReloadData(ObjectConvert.toDictionary(obj));
                // Saved entries whose id is above MaxCount are dropped, and any slot with no saved
                // entry is filled as locked in the loop below.
                if (plateData.id <= plateDatas.Length)
                {
                    plateDatas[plateData.id - 1] = plateData;
                }
            }
            for (int id = 0; id < plateDatas.Length; id++)
            {
                if (plateDatas[id] == null)
                {
                    plateDatas[id] = new PlateData(id + 1, PlateStatus.Lock, 0);
                }
            }
        }
        onLoadCountConfig();

    }

    /// <summary>
    /// Expects a 1-based id from 1 to MaxCount.
    /// </summary>
    public PlateData GetCacheData(int id)
    {
        return plateDatas[id - 1];
    }

    public override void SaveCacheData()
    {
        List<object> listdata = new List<object>();
        foreach (PlateData plateData in plateDatas)
        {
            listdata.Add(plateData.toDictionary());
        }
        _userData["list"] = listdata;
        base.SaveCacheData();
    }

    private void onLoadCountConfig()
    {
        plateCountConfigs.Clear();

        int prevCount = 0;
        int defaultValue = 0;

        // Each level's count is its table value, or the previous level's count when the table has
        // no entry, and prevCountDiff is the change from the previous level. Example: the table
        // {1:2, 3:5} gives level 1 count 2 diff 0, level 2 count 2 diff 0, and level 3 count 5
        // diff 3.
        for (int level = 0; level < DataHandler<UserDataHandler>.Instance.GameUserData.MaxUserLevel; level++)
        {
            int levelTemp = level + 1;

            if (!ConfigRoot.Count.TryGetValue(levelTemp, out prevCount))
            {
                prevCount = defaultValue;
            }

            PlateCountConfig config = new PlateCountConfig();
            config.level = levelTemp;
            config.count = prevCount;
            config.prevCountDiff = level == 0 ? 0 : (prevCount - defaultValue);

            defaultValue = prevCount;

            plateCountConfigs[levelTemp] = config;
        }
    }
}
