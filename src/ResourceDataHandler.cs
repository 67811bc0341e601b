/*
 * Keeps a config entry and a saved-state entry for each resource id listed in resource.json.
 * OnLoadConfig builds the configs. OnLoadUserData creates one ResourceData per configured id,
 * filled from the saved "main" map, or from just its id when nothing was saved. SaveCacheData
 * writes every entry back into "main" keyed by the id as a string, and the cost checks delegate to
 * the matching ResourceData.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class ResourceDataHandler : DataHandler<ResourceDataHandler>
{

    public const string WebSocketModuleResource = "Resource";

    private Dictionary<int, ResourceConfig> _resourceConfigs;
    /// <summary>
    /// Filled only by OnLoadUserData, which uses Add. It must therefore be emptied through
    /// CleanCacheData before user data is loaded again, or a repeated id throws.
    /// </summary>
    private Dictionary<int, ResourceData> _resourceDatas;

    public Dictionary<int, ResourceData> resourceDatas
    {
        get
        {
            return _resourceDatas;
        }
    }

    protected override void OnInit()
    {
        _resourceConfigs = new Dictionary<int, ResourceConfig>();
        _resourceDatas = new Dictionary<int, ResourceData>();
        _configRelativeURL = "resource.json";
        _tableName = "resource";
    }

    public override void CleanCacheData()
    {
        _resourceDatas.Clear();
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("resource");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _resourceConfigs.Clear();
        Dictionary<string, object> configs = DictionaryConvert.dictionaryValue(_config, "config");
        foreach (KeyValuePair<string, object> item in configs)
        {
            ResourceConfig resourceConfig = new ResourceConfig();
            _resourceConfigs.Add(ObjectConvert.toInt(item.Key), resourceConfig);
            resourceConfig.ReloadConfig(ObjectConvert.toDictionary(item.Value));
        }
    }

    protected override void OnLoadUserData()
    {

        // Iterates the config ids, not the saved ids, so saved entries for ids that are no longer
        // in the config are not loaded.
        Dictionary<string, object> configs = DictionaryConvert.dictionaryValue(_config, "config");
        Dictionary<string, object> userData = DictionaryConvert.dictionaryValue(_userData, "main");

        foreach (KeyValuePair<string, object> item in configs)
        {
            ResourceData resourceData = new ResourceData();
            _resourceDatas.Add(ObjectConvert.toInt(item.Key), resourceData);

            object data = null;
            if (userData.TryGetValue(item.Key, out data) == true)
            {
                resourceData.ReloadData(ObjectConvert.toDictionary(data));
            }
            else
            {
                // A resource with no saved state starts from a dictionary holding only its id.
                resourceData.ReloadData(new Dictionary<string, object> { { "id", item.Key } });
            }
        }
    }

    /// <summary>
    /// Returns null for an id that is not configured.
    /// </summary>
    public ResourceConfig GetCacheConfig(int id)
    {
        return DictionaryConvert.objectValue(_resourceConfigs, id, defaultValue: (ResourceConfig)null);
    }

    public ResourceData GetCacheData(int id)
    {
        return DictionaryConvert.objectValue(_resourceDatas, id, defaultValue: (ResourceData)null);
    }

    /// <summary>
    /// The id must have a loaded entry, because the result of GetCacheData is used directly.
    /// </summary>
    public bool CheckEnough(int id, double cost)
    {
        ResourceData resourceData = GetCacheData(id);
        return resourceData.CheckEnough(cost);
    }

    public double GetLackCount(int id, double cost)
    {
        ResourceData resourceData = GetCacheData(id);
        return resourceData.GetLackCount(cost);
    }

    public override void SaveCacheData()
    {
        Dictionary<string, object> resourceData = DictionaryConvert.dictionaryValue(_userData, "main");
        // Creates the "main" map when the user data has none. Existing keys that are not in
        // _resourceDatas are kept as they are.
        if (resourceData == null)
        {
            resourceData = new Dictionary<string, object>();
            _userData["main"] = resourceData;
        }
        foreach (KeyValuePair<int, ResourceData> item in _resourceDatas)
        {
            resourceData[item.Key.ToString()] = item.Value.Data;
        }
        base.SaveCacheData();
    }

}
