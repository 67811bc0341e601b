/*
 * Loads the offline table from JSON into an OfflineConfig and exposes it alongside public gold
 * fields. It reads no player fields, and its cache hooks add nothing beyond the base class.
 */
using Config;
using UnityEngine;

public sealed class OfflineDataHandler : DataHandler<OfflineDataHandler>
{
    private OfflineConfig _offlineConfig;
    public double offlineAddGold;
    public int resourceGoldKey; //金币的key


    public OfflineConfig offlineConfig
    {
        get { return _offlineConfig; }
    }

    protected override void OnInit()
    {
        _configRelativeURL = "offline.json";
        _tableName = "offline";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _offlineConfig = new OfflineConfig();
        // The whole parsed table is handed over, not a sub-section.
        _offlineConfig.ReloadConfig(_config);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
    }

    public override void CleanCacheData()
    {
    }

    public override void SaveCacheData()
    {
        //这里不需要存储离线时间，不然会将金币收集用到之前的离线时间

        base.SaveCacheData();
    }
}
