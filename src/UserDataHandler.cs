/*
 * Holds the player's progress record and builds the level-up tables from the "user.json" config.
 * Each user data load reloads GameUserData from the config's "config" section and from the stored
 * row, then fills the level and stage dictionaries once. SaveCacheData writes the object back into
 * the row before saving.
 */
using System.Collections.Generic;
using GameStores;
using GameSDK;
using UnityEngine;

public sealed class UserDataHandler : DataHandler<UserDataHandler>
{
    #region Data
    GameUserData _gameUserData;

    /// <summary>
    /// Keyed by level, from 1 through MaxUserLevel.
    /// </summary>
    Dictionary<int, LevelUpConfig> _levelUpConfigs;
    /// <summary>
    /// Keyed by the numeric stage keys found under config.levels.
    /// </summary>
    Dictionary<int, LevelUpStageConfig> _levelUpStageConfigs;

    #endregion

    #region API
    public GameUserData GameUserData
    {
        get
        {
            return _gameUserData;
        }
    }

    public Dictionary<int, LevelUpConfig> levelUpConfigs
    {
        get
        {
            return _levelUpConfigs;
        }
    }

    public Dictionary<int, LevelUpStageConfig> levelUpStageConfigs
    {
        get
        {
            return _levelUpStageConfigs;
        }
    }

    public List<LevelUpStageConfig> levelUpStageConfigList
    {
        get
        {
            return _levelUpStageConfigs.getValuesList();
        }
    }
    #endregion

    protected override void OnInit()
    {
        _configRelativeURL = "user.json";
        _tableName = "user";

        _levelUpConfigs = new Dictionary<int, LevelUpConfig>();
        _levelUpStageConfigs = new Dictionary<int, LevelUpStageConfig>();

        _gameUserData = new GameUserData();
    }
    protected override void OnLoadUserData()
    {
        //数据变更
        base.OnLoadUserData();

        //读取对应的数据
        _gameUserData.ReloadConfig(DictionaryConvert.dictionaryValue(_config, "config", null));
        _gameUserData.ReloadData(_userData);

        onLoadLevelUpConfig();
    }

    #region API
    /// <summary>
    /// Returns config.levels, or null when either section is missing.
    /// </summary>
    public Dictionary<string, object> GetUserLevelConfig()
    {
        var userConfigJson = DictionaryConvert.dictionaryValue(_config, "config", null);
        var userLevelConfigJson = DictionaryConvert.dictionaryValue(userConfigJson, "levels", null);

        return userLevelConfigJson;
    }
    public override void CleanCacheData()
    {
    }

    public GameUserData GetCacheData()
    {
        return _gameUserData;
    }


    //保存状态
    public override void SaveCacheData()
    {
        //更新数据
        _userData = this.GameUserData.toDictionary();
        // The object is serialized first, so its current state is what gets saved.
        base.SaveCacheData();
    }


    #endregion


    #region Help
    void onLoadLevelUpConfig()
    {
        // The tables are built only once; later reloads keep them even if the config or
        // MaxUserLevel has changed.
        if(_levelUpConfigs.Count > 0)
        {
            return;
        }

        // Levels are 1-based: with MaxUserLevel 3 the keys are 1, 2 and 3.
        for(var i = 0; i < this._gameUserData.MaxUserLevel; i++)
        {
            var level = i + 1;

            var levelUpConfig = new LevelUpConfig();
            levelUpConfig.ReloadConfig(level);

            _levelUpConfigs[level] = levelUpConfig;
        }

        var levelUpStageConfigsJson = GetUserLevelConfig();
        foreach(var row in levelUpStageConfigsJson)
        {
            // A key that does not parse becomes stage 0, so several such keys overwrite a single
            // entry.
            var stage = ObjectConvert.toInt(row.Key, 0);

            var levelUpStageConfig = new LevelUpStageConfig();
            levelUpStageConfig.ReloadConfig(stage, row.Value.toDictionary());

            _levelUpStageConfigs[stage] = levelUpStageConfig;
        }
    }
    #endregion
}
