/*
 * Reads a resource's id, url, limit, cooldown and the CooldownCount used per recovery step from a
 * config dictionary, and links the ObjectConfig of type resource with the same id. FullUrl
 * resolves the url lazily.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceConfig
{
    public int Id { get; private set; }
    public long Limit = 0;
    string Url { get; set; }
    public int Cooldown { get; private set; }
    public int CooldownCount { get; private set; }
    public ObjectConfig ObjectConfig { get; private set; }

    Dictionary<string, object> _config;
    string _fullUrl;

    public string FullUrl
    {
        get
        {
            if (string.IsNullOrEmpty(_fullUrl))
            {
                // Url must already be set by ReloadConfig; the result is cached, so a later reload
                // with a different url keeps the first resolved path.
                if (Url.StartsWith(CacheUtils.URL_PREFIX))
                {
                    _fullUrl = FairyGUI.UIPackage.NormalizeURL(Url);
                }
                else
                {
                    _fullUrl = SingletonData<FileUtils>.Instance.GetFullPath(Url);
                }
            }
            return _fullUrl;
        }
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        // An empty dictionary leaves every earlier value in place.
        if (DictionaryConvert.isEmpty(config)) return;

        // assgin new value
        _config = config;
        Id = DictionaryConvert.intValue(_config, "id");
        Url = DictionaryConvert.stringValue(_config, "url");
        // Defaults to 1 when the entry is absent, giving one unit per cooldown step in
        // ResourceData.
        CooldownCount = DictionaryConvert.intValue(_config, "count", 1);
        Cooldown = DictionaryConvert.intValue(_config, "cooldown");
        ObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", Id);

        Limit = DictionaryConvert.longValue(_config, "limit");
    }
}
