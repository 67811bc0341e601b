/*
 * Base for singletons that pair a JSON config with a per-player user-data dictionary saved under a
 * table name. The constructor calls the subclass's OnInit, which is where paths, the table name
 * and the save type are set. The config must already be loaded when LoadUserData runs for its
 * initData to be read on a first-time table. User data goes either into PlayerPrefs as JSON or
 * through DatabaseManager, depending on _dataSaveType, and every successful set or delete writes
 * the whole dictionary back. Table and config names can take the shared
 * DataHandlerUtils.ExtraPrefix, and the ReloadBy methods reload only handlers that opted into it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class DataHandler<T> : IDataHandler, IConfigHandler where T : new()
{
    private static T _instance = new T();
    protected string _configRelativeURL;
    protected string _tableName;
    /// <summary>
    /// Null until LoadUserData runs; afterwards it holds the whole saved table.
    /// </summary>
    protected Dictionary<string, object> _userData;
    public bool isProtobuf;
    protected Dictionary<string, object> _config;

    /// <summary>
    /// Chooses the storage backend; the default is PlayerPrefs.
    /// </summary>
    protected DataSaveType _dataSaveType = DataSaveType.PlayerPref;

    public bool hasTableExtraPrefix;
    public bool hasConfigExtraPrefix;


    public static T Instance
    {
        get { return _instance; }
    }

    public bool configLoaded { get; set; }
    public bool loadAsync { get; set; }

    public Dictionary<string, object> userData
    {
        get { return _userData; }
    }
    private string configRelativeURL
    {
        get {
            // With the prefix "abc_" and the flag set, "x.json" becomes "abc_x.json"; if the flag
            // is off or the prefix is empty, the name is unchanged.
            return (hasConfigExtraPrefix && DataHandlerUtils.ExtraPrefix.Length > 0) ? (DataHandlerUtils.ExtraPrefix + _configRelativeURL) : _configRelativeURL;
        }
    }

    private string tableName
    {
        get
        {
            return (hasTableExtraPrefix && DataHandlerUtils.ExtraPrefix.Length > 0) ? (DataHandlerUtils.ExtraPrefix + _tableName) : _tableName;
        }
    }
    protected DataHandler()
    {
        loadAsync = true;
        OnInit();
    }

    public virtual void DropDB()
    {

    }

    protected abstract void OnInit();


    public virtual void ChangeLanguage()
    {

    }

    public void LoadConfig()
    {
        Debug.Log("init " + typeof(T));
        configLoaded = false;
        LoadConfig(configRelativeURL);
    }
    protected void LoadConfig(string configRelativeURL)
    {
        if (configRelativeURL == null)
        {
            OnLoadConfig(null);
            return;
        }
        if (loadAsync)
        {
            SingletonData<FileUtils>.Instance.LoadFromFileAsync<TextAsset>(configRelativeURL, obj =>
            {
                if (obj == null || obj.text == null)
                {
                    OnLoadConfig(null);
                    return;
                }
                OnLoadConfig(obj);
            }
            );
        }
        else
        {
            TextAsset obj = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>(configRelativeURL);

            if (obj == null || obj.text == null)
            {
                OnLoadConfig(null);
                return;
            }

            OnLoadConfig(obj);

        }
    }

    protected virtual void OnLoadConfig(TextAsset textAsset)
    {
        configLoaded = true;
        if (!isProtobuf && textAsset != null)
        {
            _config = JsonParse.DeserializeObject<Dictionary<string, object>>(textAsset.text);

        }
    }

    public virtual void LoadUserData()
    {
        _userData = new Dictionary<string, object>();
        // The prefixed name is read once, so every step of this load uses the same table.
        String tableName = this.tableName;
        if (tableName != null)
        {
            // This is null when nothing is stored or the stored JSON fails to parse; in both cases
            // a fresh dictionary is built and saved, which overwrites an entry that could not be
            // parsed.
            _userData = GetUserDataByDeserialize(tableName);

            if (_userData == null)
            {
                _userData = new Dictionary<string, object>();

                // initData from the loaded config is merged in only for a table that did not exist
                // yet.
                if (_config != null && _config.ContainsKey("initData"))
                {
                    object initData = DictionaryConvert.objectValue<string, object>(_config, "initData", null);
                    Dictionary<string, object> defaultData = ObjectConvert.toDictionary(_userData, null);
                    Dictionary<string, object> initDictionary = ObjectConvert.toDictionary(initData, null);

                    if (initDictionary != null && initDictionary.Count > 0)
                    {
                        DictionaryConvert.addEntriesFromDictionary(defaultData, initDictionary);
                    }
                }

                // Saving immediately means the next load finds the table and skips this first-time
                // path.
                SaveUserData();
            }
        }

        object dicObj;
        // A "main" entry that is present but does not convert to a dictionary is replaced in
        // memory with an empty one; this step does not save.
        if (_userData.TryGetValue("main", out dicObj))
        {
            Dictionary<string, object> dic = ObjectConvert.toDictionary(dicObj, null);
            if (dic == null)
            {
                _userData["main"] = new Dictionary<string, object>();
            }
        }

        OnLoadUserData();
    }

    protected virtual void OnLoadUserData()
    {
       
    }

    /// <summary>
    /// The subclass clears its caches first, then the table is re-read from storage, so any
    /// in-memory changes that were never saved are lost.
    /// </summary>
    public void ReloadUserData()
    {
        CleanCacheData();
        LoadUserData();
    }
    public string GetUserDataString(string key)
    {
        object value = GetUserData(key);
        if (value == null)
        {
            return null;
        }
        return value.ToString();
    }
    public object GetUserData(string key)
    {
        Dictionary<string, object> userData = ObjectConvert.toDictionary(_userData, null);
        if (userData == null)
        {
            return null;
        }
        object result;
        if (!userData.TryGetValue(key, out result))
        {
            return null;
        }
        return result;
    }
    /// <summary>
    /// The call does nothing when user data is unavailable or there is no table name. Passing
    /// saveData false lets a caller make several changes and save once.
    /// </summary>
    public void SetUserData(string key, object value, bool saveData = true)
    {
        Dictionary<string, object> userData = ObjectConvert.toDictionary(_userData, null);
        if (userData == null)
        {
            return;
        }
        if (tableName == null)
        {
            return;
        }
        userData[key] = value;
        if (saveData)
        {
            SaveUserData();
        }
    }
    /// <summary>
    /// Saves only when the key actually existed.
    /// </summary>
    public void DelUserData(string key)
    {
        Dictionary<string, object> userData = ObjectConvert.toDictionary(_userData, null);
        if (userData != null && tableName != null)
        {
            if (userData.ContainsKey(key))
            {
                userData.Remove(key);
                SaveUserData();
            }
        }
    }

    public virtual void CleanCacheData()
    {

    }

    public virtual void RemoveDelegate()
    {
    }


    public virtual void SaveCacheData()
    {
        SaveUserData();
    }
    /// <summary>
    /// Writes the whole dictionary under the current, possibly prefixed, table name.
    /// </summary>
    public virtual void SaveUserData()
    {
        SetUserDataBySerialize(tableName, _userData);
    }

    /// <summary>
    /// Returns null for a missing key, an empty string, JSON that fails to parse (which is logged)
    /// or an unknown save type.
    /// </summary>
    private Dictionary<string, object> GetUserDataByDeserialize(string tableName)
    {
        if (_dataSaveType == DataSaveType.DB)
        {
            return SingletonData<DatabaseManager>.Instance.GetValueByDeserialize<Dictionary<string, object>>(tableName);
        }
        else if (_dataSaveType == DataSaveType.PlayerPref)
        {
            if (!PlayerPrefs.HasKey(tableName))
            {
                return null;
            }

            string userDataJson = PlayerPrefs.GetString(tableName);
            if (userDataJson == null || userDataJson == string.Empty)
            {
                return null;
            }
            Dictionary<string, object> userData = null;
            try {
                userData = JsonParse.DeserializeObject<Dictionary<string, object>>(userDataJson);
            } catch {
                Debug.LogError("tableName " + tableName + " json: " + userDataJson);
                userData = null;
            }
           
            return userData;
        }

        return null;
    }

    private void SetUserDataBySerialize(string tableName, object userData)
    {
        if (_dataSaveType == DataSaveType.DB)
        {
            SingletonData<DatabaseManager>.Instance.SetValueBySerialize(tableName, userData);
        }
        else if (_dataSaveType == DataSaveType.PlayerPref)
        {
            // Each write stores the entire dictionary as one JSON string and flushes it through
            // PlayerPrefsUtils.Save.
            PlayerPrefs.SetString(tableName, JsonParse.SerializeObject(userData));
            PlayerPrefsUtils.Save();
        }
    }


    /// <summary>
    /// Used after ExtraPrefix changes, so only handlers whose table name depends on the prefix
    /// re-read their data.
    /// </summary>
    public void ReloadUserDataByPrefix()
    {
        if (!hasTableExtraPrefix )
        {
            return;
        }
        ReloadUserData();
    }

    public void ReloadConfigByPrefix()
    {
        if (!hasConfigExtraPrefix)
        {
            return;
        }
        LoadConfig();
    }

}
