/*
 * Loads the speed-up settings from speedup.json into a SpeedupConfig. It also keeps one saved
 * value, expiredTime, which is read from and written back to the "expiredTime" key of the user
 * data.
 */
using UnityEngine;
using GameHTTP;

public sealed class SpeedupDataHandler : DataHandler<SpeedupDataHandler>
{


    //速度加成
    private SpeedupConfig _speedupConfig;

    /// <summary>
    /// CleanCacheData resets this to 0, and SaveCacheData stores it as a double.
    /// </summary>
    public double expiredTime;

    /// <summary>
    /// 视频加速配置
    /// </summary>
    public SpeedupConfig speedupConfig
    {
        get
        {
            return _speedupConfig;
        }
    }

    protected override void OnInit()
    {
        _configRelativeURL = "speedup.json";
        _tableName = "speedup";
        hasTableExtraPrefix = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // A new config object is built on each load and replaces the previous one.
        _speedupConfig = new SpeedupConfig();
        _speedupConfig.ReloadConfig(_config);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
        expiredTime = ObjectConvert.toDouble(DictionaryConvert.objectValue(_userData, "expiredTime"));
    }

    public override void CleanCacheData()
    {
        expiredTime = 0d;
    }

    public override void SaveCacheData()
    {
        _userData["expiredTime"] = expiredTime;
        base.SaveCacheData();
    }
}
