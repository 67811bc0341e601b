/*
 * Tracks the player's food items, per-id food counts and production entries, and derives food
 * properties and plate counts from the food table. User-data load first expands the per-level
 * circle table, then restores items by instance id, the highest food id owned, the counts map and
 * the production entries; the table must be parsed into ConfigRoot beforehand. New items take ids
 * from an instance counter that SaveCacheData persists together with the item and production
 * lists.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;
using Utility;

/// <summary>
/// 食物来源
/// </summary>
public class FoodSource
{
    /// <summary>
    /// 没有来源
    /// </summary>
    public const int None = 0;

    /// <summary>
    /// 合成
    /// </summary>
    public const int Compound = 1;

    /// <summary>
    /// 购买
    /// </summary>
    public const int Buy = 2;

    /// <summary>
    /// 生产
    /// </summary>
    public const int Produce = 3;

    /// <summary>
    /// 奖励
    /// </summary>
    public const int Reward = 4;

    /// <summary>
    /// 快速购买
    /// </summary>
    public const int QuickBuy = 5;

    public const int Guide = 6;

    /// <summary>
    /// Plate kinds used as values in PlateTypes: Buy and Reward map to gold, Produce and Guide to
    /// silver, while None, Compound and QuickBuy have no entry.
    /// </summary>
    public static int PlateTypeGold = 1;
    public static int PlateTypeSilver = 2;

    /// <summary>
    /// 需要放置的盘子类型
    /// </summary>
    public static Dictionary<int, int> PlateTypes = new Dictionary<int, int>
    {
        {Buy, PlateTypeGold},
        {Produce, PlateTypeSilver},
        {Reward, PlateTypeGold},
        {Guide, PlateTypeSilver},
    };

    public static HashSet<int> CountFoodSources = new HashSet<int>
    {
        Buy, QuickBuy
    };
}

internal sealed class FoodDataHandler : DataHandler<FoodDataHandler>
{
    private Dictionary<int, FoodData> _foodDatas;
    /// <summary>
    /// Last instance id handed out; getNextFoodData increments it before use, so with nothing saved
    /// the first new item gets 2.
    /// </summary>
    private int _currentMaxInstanceId;

    /// <summary>
    /// Highest food id among loaded items, at least 1; drives propertyConfig and
    /// checkReachNextLevel.
    /// </summary>
    public int currentMaxId;
    public Dictionary<int, int> foodCounts;
    public Dictionary<int, FoodCircleConfig> foodCircleConfigs;
    public string mainSceneOutput;

    public Dictionary<int, FoodData> foodDatas
    {
        get { return _foodDatas; }
    }

    public FoodConfigRoot ConfigRoot { get; private set; }
    /// <summary>
    /// 生产食物数据
    /// </summary>
    /// <returns></returns>
    public List<FoodProduceData> produceDatas { get; private set; }


    protected override void OnInit()
    {
        _configRelativeURL = "food.bytes";
        _tableName = "food";

        hasTableExtraPrefix = true;
        hasConfigExtraPrefix = true;
        isProtobuf = true;
        _foodDatas = new Dictionary<int, FoodData>();
        foodCounts = new Dictionary<int, int>();
        foodCircleConfigs = new Dictionary<int, FoodCircleConfig>();
        produceDatas = new List<FoodProduceData>();
    }

    public override void CleanCacheData()
    {
        _foodDatas.Clear();
        foodCounts.Clear();
        produceDatas.Clear();
        // Also clears ObjectDataHandler's "resource" entries along with the food state.
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("resource");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        ConfigRoot = FoodConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    protected override void OnLoadUserData()
    {
        onLoadCircleDataConfig();
        _currentMaxInstanceId = DictionaryConvert.intValue(_userData, "maxInstanceId", 1);
        currentMaxId = 1;
        var foodList = DictionaryConvert.listValue<string, object>(_userData, "list");
        if (foodList != null)
            foreach (var item in foodList)
            {
                var data = new FoodData();
                data.ReloadData(ObjectConvert.toDictionary(item));
                _foodDatas[data.instanceId] = data;
                currentMaxId = Mathf.Max(currentMaxId, data.id);
            }

        var countData = DictionaryConvert.dictionaryValue<string, object>(_userData, "count");
        // A missing count map is replaced by an empty one so addFoodCount can always find
        // _userData["count"].
        if (countData != null)
            foreach (var pair in countData)
                foodCounts[ObjectConvert.toInt(pair.Key)] = ObjectConvert.toInt(pair.Value);
        else
            _userData["count"] = new Dictionary<string, object>();
        produceDatas.Clear();
        //生产物体
        var produceData = DictionaryConvert.listValue<string, object>(_userData, "produceData");
        if (produceData != null)
            foreach (var da in produceData)
            {
                FoodProduceData foodPruduce = new FoodProduceData();
                foodPruduce.ReloadData(ObjectConvert.toDictionary(da));
                produceDatas.Add(foodPruduce);
            }

    }


    /// <summary>
    /// 加载盘子数量模式
    /// 数据是用等级进行存储的，总的盘子数量，登记一个，计算一个。
    /// </summary>
    private void onLoadCircleDataConfig()
    {
        foodCircleConfigs.Clear();
        int count = 0;
        int prevCount = 0;
        // Levels without an entry in CircleCount inherit the previous level's count; e.g. entries
        // {1:4, 3:6} with MaxUserLevel 4 give counts 4, 4, 6, 6 and diffs 0, 0, 2, 0. A missing
        // level 1 yields count 0.
        for (int i = 0; i < DataHandler<UserDataHandler>.Instance.GameUserData.MaxUserLevel; i++)
        {
            var level = i + 1;
            if (!ConfigRoot.CircleCount.TryGetValue(level, out count))
                count = prevCount;
            var config = new FoodCircleConfig();
            config.level = level;
            config.circleCount = count;
            config.prevCircleDiff = i == 0 ? 0 : count - prevCount;
            prevCount = count;
            foodCircleConfigs[level] = config;
        }
    }


    public FoodData getNextFoodData(int id, int source)
    {
        _currentMaxInstanceId++;
        // An id of 0 means the buy id for the current highest food.
        if (id == 0)
            id = getCurrentBuyId;
        return new FoodData(_currentMaxInstanceId, 1, source, id);
    }

    public FoodPropertyConfig propertyConfig
    {
        get { return getPropertyConfig(currentMaxId); }
    }

    public FoodPropertyConfig getPropertyConfig(int foodId)
    {
        var source = ConfigRoot.Property;
        // Food ids are 1-based and the index is clamped, so id 0 reads the first entry and an id
        // past the end, e.g. 45 with 30 entries, reads the last.
        return source[Mathf.Clamp(foodId - 1, 0, source.Count - 1)];
    }

    public int getCurrentBuyId
    {
        get { return propertyConfig.BuyId; }
    }

    public FoodData GetCacheData(int id)
    {
        return DictionaryConvert.objectValue(_foodDatas, id, (FoodData) null);
    }

    public void addFood(FoodData data, int source)
    {
        _foodDatas[data.instanceId] = data;
    }

    public void removeFood(FoodData data)
    {
        _foodDatas.Remove(data.instanceId);
    }

    public void addFoodCount(int id, int count = 1)
    {
        int currentNum = 0;
        foodCounts.TryGetValue(id, out currentNum);
        int newCount = currentNum + count;
        foodCounts[id] = newCount;
        var countData = ObjectConvert.toDictionary(_userData["count"]);
        // Values are written as strings; OnLoadUserData reads them back through
        // ObjectConvert.toInt.
        countData[id.ToString()] = newCount.ToString();
    }

    public override void SaveCacheData()
    {
        _userData["maxInstanceId"] = _currentMaxInstanceId;
        var foodList = new List<object>();
        foreach (var pair in _foodDatas)
            foodList.Add(pair.Value.toDictionary());

        _userData["list"] = foodList;

        foodList = new List<object>();
        foreach (var item in produceDatas)
            foodList.Add(item.toDictionary());

        _userData["produceData"] = foodList;

        base.SaveCacheData();
    }

    public int getCurrentStage
    {
        get { return propertyConfig.Stage; }
    }

    public bool checkReachNextLevel(int id)
    {
        if (id < currentMaxId) //玩家会生成更小的
            return true;

        // Past the top id there is no next stage to gate, so any id passes.
        if (currentMaxId >= ConfigRoot.MaxId) return true;

        var currentStage = getCurrentStage;
        // Index currentMaxId is the entry for food id currentMaxId + 1, since ids are 1-based; if
        // its stage is not above the current one, the next id is reachable at once.
        int nextStage = ConfigRoot.Property[currentMaxId].Stage;
        if (currentStage >= nextStage)
            return true;

        // Otherwise enough copies of the current top food must be held: with RaiseStageCount 3,
        // three items of id currentMaxId are needed.
        var count = 0;
        foreach (var pair in _foodDatas)
            if (pair.Value.id == currentMaxId)
                count++;
        return count >= ConfigRoot.RaiseStageCount;
    }
}
