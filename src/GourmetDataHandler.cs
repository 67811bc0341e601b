/*
 * Holds the gourmet event's config and the player's event end timestamp and gold multiplier.
 * Config load reads the JSON table's "config" section into a GourmetConfigGather; the two player
 * values are loaded from, saved to and zeroed in the handler's user data.
 */
using UnityEngine;

// 美食家数据管理类
public sealed class GourmetDataHandler : DataHandler<GourmetDataHandler>
{
    private GourmetConfigGather _gourmetConfigGather;
    public double expiredTime;   // 活动结束时间戳
    public float multiple;       // 食谱收集获得金币加成倍率


    public GourmetConfigGather gourmetConfig
    {
        get { return _gourmetConfigGather; }
    }

    protected override void OnInit()
    {
        _configRelativeURL = "gourmet.json";
        _tableName = "gourmet";
        hasTableExtraPrefix = true;
        hasConfigExtraPrefix = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _gourmetConfigGather = new GourmetConfigGather();
        _gourmetConfigGather.ReloadConfig(DictionaryConvert.dictionaryValue<string, object>(_config, "config"));
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        expiredTime = ObjectConvert.toDouble(DictionaryConvert.objectValue(_userData, "expiredTime"));
        multiple = DictionaryConvert.floatValue(_userData, "multiple");
    }

    public override void CleanCacheData()
    {
        // Only the fields are zeroed; _userData keeps its values until SaveCacheData overwrites
        // them.
        expiredTime = 0;
        multiple = 0;
    }

    public override void SaveCacheData()
    {
        _userData["expiredTime"] = expiredTime;
        _userData["multiple"] = multiple;

        base.SaveCacheData();
    }
}
