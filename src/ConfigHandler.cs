/*
 * Base for read-only config singletons: each subclass gets one static instance, and its
 * constructor turns on async loading and then calls the subclass's OnInit. OnInit therefore runs
 * after the subclass's field initializers but before its constructor body. LoadConfig loads the
 * subclass's relative path through FileUtils, either directly or by callback, and ends in
 * OnLoadConfig, which receives null when the path or asset is missing. The base parses the text as
 * a JSON dictionary unless isProtobuf is set.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ConfigHandler<T> : IConfigHandler where T : new()
{
    private static T _instance = new T();
    protected string _configRelativeURL;
    public bool isProtobuf;
    protected Dictionary<string, object> _config;


    public static T Instance
    {
        get { return _instance; }
    }

    public bool configLoaded { get; set; }
    public bool loadAsync { get; set; }

    protected ConfigHandler()
    {
        loadAsync = true;
        OnInit();
    }

    protected abstract void OnInit();

    public void LoadConfig()
    {
        Debug.Log("init "+ typeof(T));
        configLoaded = false;
        LoadConfig(_configRelativeURL);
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
        // This is set even when the asset is missing, so it marks that the load attempt finished,
        // not that it succeeded.
        configLoaded = true;
        if (!isProtobuf && textAsset != null)
        {
            _config = JsonParse.DeserializeObject<Dictionary<string, object>>(textAsset.text);
       
        }
    }

    public virtual void ChangeLanguage()
    {

    }

    public virtual void RemoveDelegate()
    {
    }
}
