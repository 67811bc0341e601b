/*
 * Tracks which game systems are unlocked. The config has two maps: "unlock" maps numeric ids to
 * unlock conditions, and "config" maps system keys to system configs. A Self system unlocks as a
 * whole, while a Parent system holds child systems that unlock one by one. Saved user data has one
 * entry per system, either a bool or a dictionary of child states. When the player reaches a level
 * or a food id, the check methods mark each newly met system as unlocked, post an UnlockSystem
 * notification for it, and save once if anything changed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 解锁系统通知
/// </summary>
public class UnlockSystemNotification
{
    public const string ReloadData = "UnlockSystemReloadData";
    public const string ReloadList = "UnlockSystemReloadList";
    public const string UnlockSystemResult = "UnlockSystemResult";

    public const string UnlockSystem = "UnlockSystem";
}

public class UnlockSystemDataHandler : DataHandler<UnlockSystemDataHandler>
{
    public const string TableName = "unlockSystem";

    public const string GourmetSystem = "gourmet";

    public const string AdBuyFoodSystem = "adBuyFood";

    public const string AdUpgradeFoodSystem = "adUpgradeFood";

    public const string GemBuyFoodSystem = "gemBuyFood";

    public const string SubscriptionSystem = "subscription";

    /// <summary>
    /// Unlock conditions keyed by their numeric id from the "unlock" section.
    /// </summary>
    public Dictionary<int, UnlockConditionConfig> _unlockConditionConfigs;

    /// <summary>
    /// System configs keyed by system name, and each config also keeps its own key in Key.
    /// </summary>
    public Dictionary<string, UnlockSystemConfig> _unlockSystemConfigs;

    /// <summary>
    /// Saved unlock state per system. The checks below treat a system with no entry as not yet
    /// unlocked.
    /// </summary>
    public Dictionary<string, UnlockSystemData> _unlockSystemDatas;


    public List<string> _newUnlockSystems;

    /// <summary>
    /// 是否会自动解锁子系统
    /// </summary>
    public bool updateUnlockSystem;

    protected override void OnInit()
    {
        _configRelativeURL = "unlockSystem.json";
        _tableName = TableName;
        _unlockConditionConfigs = new Dictionary<int, UnlockConditionConfig>();
        _unlockSystemConfigs = new Dictionary<string, UnlockSystemConfig>();
        _unlockSystemDatas = new Dictionary<string, UnlockSystemData>();
        _newUnlockSystems = new List<string>();
        updateUnlockSystem = true;

    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _unlockConditionConfigs.Clear();

        var unlock = DictionaryConvert.dictionaryValue(_config, "unlock");

        foreach (var item in unlock)
        {
            UnlockConditionConfig unlockConditionConfig = new UnlockConditionConfig();
            unlockConditionConfig.ReloadConfig(ObjectConvert.toDictionary(item.Value));
            _unlockConditionConfigs.Add(ObjectConvert.toInt(item.Key), unlockConditionConfig);
        }

        _unlockSystemConfigs.Clear();

        var configs = DictionaryConvert.dictionaryValue(_config, "config");

        foreach (var item in configs)
        {
            UnlockSystemConfig unlockSystemConfig = new UnlockSystemConfig();
            // Key is set before ReloadConfig so that the config carries its own system name, which
            // GetUnlockSystem returns.
            unlockSystemConfig.Key = item.Key;
            unlockSystemConfig.ReloadConfig(ObjectConvert.toDictionary(item.Value));
            _unlockSystemConfigs.Add(item.Key, unlockSystemConfig);
        }
    }

    public override void CleanCacheData()
    {
        base.CleanCacheData();
        ClearNewUnlockSystems();
        _unlockSystemDatas.Clear();
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        foreach (var item in _userData)
        {
            // A value that is not a dictionary is read as a plain unlocked flag, while a
            // dictionary holds the states of the child systems.
            Dictionary<string, object> systemChild = item.Value as Dictionary<string, object>;

            UnlockSystemData unlockSystemData = new UnlockSystemData();
            unlockSystemData.System = item.Key;

            if (systemChild == null)
            {
                unlockSystemData.ReloadUnlocked(ObjectConvert.toBool(item.Value));
            }
            else
            {
                unlockSystemData.ReloadData(ObjectConvert.toDictionary(item.Value));
            }

            // Add throws on a duplicate key, so CleanCacheData is expected to clear this map
            // before user data is reloaded.
            _unlockSystemDatas.Add(item.Key, unlockSystemData);
        }
    }

    public UnlockConditionConfig GetUnlockConditionConfig(int unlockId)
    {
        return DictionaryConvert.objectValue(_unlockConditionConfigs, unlockId, defaultValue:(UnlockConditionConfig)null);
    }

    public UnlockSystemData GetCacheData(string key)
    {
        return DictionaryConvert.objectValue(_unlockSystemDatas, key, defaultValue: (UnlockSystemData)null);
    }

    public void ClearNewUnlockSystems()
    {
        _newUnlockSystems.Clear();
    }

    /// <summary>
    /// 确认新解锁的某个系统，是否会触发剧情引导
    /// </summary>
    /// <returns><c>true</c>, if trigger guide was willed, <c>false</c> otherwise.</returns>
    public bool WillTriggerGuide()
    {
        // Returns true as soon as any system in the new-unlock list has TriggerGuide set, and an
        // empty list gives false.
        foreach (var system in _newUnlockSystems)
        {
            var config = GetUnlockSystemConfig(system);
            if (config.TriggerGuide == true)
            {
                return true;
            }
        }
        return false;
    }

    public UnlockSystemConfig GetUnlockSystemConfig(string system)
    {
        return DictionaryConvert.objectValue(_unlockSystemConfigs, system, defaultValue: (UnlockSystemConfig)null);
    }
    public UnlockConditionConfig GetUnlockConditionConfig(string type, int id)
    {
        // Looks up the child config under the parent system, keyed by the child id as a string,
        // and then resolves its condition by UnlockId.
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type).GetChildSystemConfig(ObjectConvert.toString(id));
        return GetUnlockConditionConfig(unlockSystemConfig.UnlockId);
    }

    public UnlockConditionConfig GetUnlockConditionConfig(string type)
    {
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type);
        return GetUnlockConditionConfig(unlockSystemConfig.UnlockId);
    }

    public int GetUnlockLevel(string type, int id)
    {
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type).GetChildSystemConfig(ObjectConvert.toString(id));
        return unlockSystemConfig.UnlockConditionConfig.Level;
    }

    public int GetUnlockLevel(string type)
    {
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type);
        return unlockSystemConfig.UnlockConditionConfig.Level;
    }

    /// <summary>
    /// 获取解锁需要的经验
    /// </summary>
    /// <returns>The unlock exp.</returns>
    /// <param name="type">Type.</param>
    /// <param name="id">Identifier.</param>
    public int GetUnlockExp(string type, int id)
    {
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type).GetChildSystemConfig(ObjectConvert.toString(id));
        return unlockSystemConfig.UnlockConditionConfig.Exp;
    }

    /// <summary>
    /// 获取解锁所需经验
    /// </summary>
    /// <returns>The unlock exp.</returns>
    /// <param name="type">Type.</param>
    public int GetUnlockExp(string type)
    {
        UnlockSystemConfig unlockSystemConfig = GetUnlockSystemConfig(type);
        return unlockSystemConfig.UnlockConditionConfig.Exp;
    }

    /// <summary>
    /// 获取解锁等级_字符串
    /// </summary>
    /// <returns>The unlock level string.</returns>
    /// <param name="type">Type.</param>
    public string GetUnlockLevelStr(string type)
    {
        int unlockLevel = GetUnlockLevel(type);
        return string.Format(Common.LocalizedStringForKey("Level {0}"), unlockLevel);
    }

    /// <summary>
    /// A null system counts as unlocked, and a system or child with no saved state gives
    /// defaultValue. When childSystem is given, the answer is that child's state rather than the
    /// parent's.
    /// </summary>
    public bool isSystemUnlocked(string system, string childSystem = null, bool defaultValue = false)
    {
        if (system == null) { return true; }
        UnlockSystemData newUnlockSystemData = DictionaryConvert.objectValue(_unlockSystemDatas, system, defaultValue: (UnlockSystemData)null);
        if (newUnlockSystemData != null && childSystem != null)
        {
            newUnlockSystemData = newUnlockSystemData.GetChildSystem(childSystem);
        }

        return newUnlockSystemData == null ? defaultValue : newUnlockSystemData.IsUnlocked;
    }

    /// <summary>
    /// Lists the systems that unlock at exactly userLevel through a level condition, skipping
    /// parent entries and those with HideUnlockUI set. Systems with other condition types or other
    /// levels are not included.
    /// </summary>
    public List<string> GetUnlockSystem(int userLevel)
    {
        List<string> systemArray = new List<string>();
        foreach (var item in _unlockSystemConfigs)
        {
            UnlockSystemConfig config = item.Value;

            string system = config.Key;

            if (config.Type == UnlockSystemType.Parent)
            {
                continue;
            }

            if (config.HideUnlockUI)
            {
                continue;
            }

            if (config.UnlockConditionConfig.Type != UnlockConditionType.Level)
            {
                continue;
            }

            if (config.UnlockConditionConfig.Level == userLevel)
            {
                systemArray.Add(system);
            }
        }
        return systemArray;
    }

    private void checkUnlockSystem(UnlockConditionType type, int optionId)
    {
        if (!updateUnlockSystem)
        {
            return;
        }

        // Becomes true if any system changed, so the save below happens once per check rather than
        // once per system.
        bool unlocked = false;

        foreach (var item in _unlockSystemConfigs)
        {
            string k = item.Key;
            UnlockSystemConfig v = item.Value;

            if (v.Type == UnlockSystemType.Self)
            {
                if (checkTypeSystem(k, v, type, optionId))
                {
                    unlocked = true;
                }
            }
            else if (v.Type == UnlockSystemType.Parent)
            {
                if (checkTypeParent(k, v, type, optionId))
                {
                    unlocked = true;
                }
            }
        }

        if (unlocked)
        {
            SaveCacheData();
        }

    }

    /// <summary>
    /// A system that already has an entry is skipped, whatever its state.
    /// </summary>
    private bool checkTypeSystem(string k, UnlockSystemConfig v, UnlockConditionType type, int optionId)
    {
        UnlockSystemData unlockSystemData = null;

        if (_unlockSystemDatas.TryGetValue(k, out unlockSystemData))
        {
            return false;
        }

        UnlockConditionConfig unlockConditionConfig = v.UnlockConditionConfig;
        bool update = false;
        // The condition counts as met when its type matches the check type and its threshold is at
        // most optionId. Example: a Level condition of 5 is met by checkUnlockSystemByLevel(7) but
        // not by 4, and a FoodId condition of 12 is met by food id 12 or above.
        if (unlockConditionConfig.Type == type && type == UnlockConditionType.FoodId && unlockConditionConfig.FoodId <= optionId)
        {
            update = true;
        }
        if (unlockConditionConfig.Type == type && type == UnlockConditionType.Level && unlockConditionConfig.Level <= optionId)
        {
            update = true;
        }

        if (!update)
        {
            return false;
        }
        unlockSystemData = new UnlockSystemData();
        unlockSystemData.System = k;
        unlockSystemData.ReloadUnlocked(true);
        _unlockSystemDatas[k] = unlockSystemData;

        // Listeners receive the system key and the new unlocked state.
        GameLib.NotificationCenter.NotificationCenter.Default.Post(UnlockSystemNotification.UnlockSystem, k, unlockSystemData);
        return true;
    }

    private bool checkTypeParent(string k, UnlockSystemConfig v, UnlockConditionType type, int optionId)
    {
        UnlockSystemData unlockSystemData = null;

        // A parent with no saved state gets a new entry, which is stored only if at least one
        // child unlocks.
        if (!_unlockSystemDatas.TryGetValue(k, out unlockSystemData))
        {
            unlockSystemData = new UnlockSystemData();
            unlockSystemData.System = k;
        }

        // Collects only the children unlocked by this check, because children already present in
        // the saved state are skipped.
        Dictionary<string, object> newSystemData = new Dictionary<string, object>();
        foreach (var item in v.Configs)
        {
            string subK = item.Key;
            UnlockSystemConfig subConfig = item.Value;

            if (unlockSystemData.GetChildSystem(subK) != null)
            {
                continue;
            }
            UnlockConditionConfig unlockConditionConfig = subConfig.UnlockConditionConfig;

            bool refreshFlag = false;
            if (unlockConditionConfig.Type == type && type == UnlockConditionType.FoodId && unlockConditionConfig.FoodId <= optionId)
            {
                refreshFlag = true;
            }
            if (unlockConditionConfig.Type == type && type == UnlockConditionType.Level && unlockConditionConfig.Level <= optionId)
            {
                refreshFlag = true;
            }

            if (refreshFlag == true)
            {
                newSystemData[subK] = true;
            }
        }

        if (newSystemData.Count > 0)
        {
            // ReloadData receives only the newly unlocked children, each set to true.
            unlockSystemData.ReloadData(newSystemData);
            _unlockSystemDatas[k] = unlockSystemData;

            GameLib.NotificationCenter.NotificationCenter.Default.Post(UnlockSystemNotification.UnlockSystem, k, unlockSystemData);

            return true;
        }
        return false;
    }

    public void checkUnlockSystemByFoodId(int foodId)
    {
        checkUnlockSystem(UnlockConditionType.FoodId, foodId);
    }

    public void checkUnlockSystemByLevel(int level)
    {
        checkUnlockSystem(UnlockConditionType.Level, level);
    }

    public override void SaveCacheData()
    {
        // Writes each system's state in the shape its config Type needs. Entries whose system has
        // no config are not written, and other user data keys are left as they are.
        foreach (var systemData in _unlockSystemDatas)
        {
            UnlockSystemConfig config = GetUnlockSystemConfig(systemData.Key);
            if (config == null)
            {
                continue;
            }
            _userData[systemData.Key] = systemData.Value.toObject(config.Type);
        }

        base.SaveCacheData();
    }
}
