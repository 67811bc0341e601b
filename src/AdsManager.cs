/*
 * Keeps one ad model per advertiser key and decides which one serves rewarded video. OnInit builds
 * the models from adsKeys, sets the current type to defaultType and schedules each model's first
 * request. HasVideoAd checks the current type, and if it has no video it switches the current type
 * to the first non-Test advertiser that does, in the dictionary's enumeration order. ShowVideoAd
 * relies on that switch, and every model reports its play result to ReloadAds, which resets the
 * type to the default. Scheduling skips the Vungle model, while pause and resume are passed only
 * to Vungle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AdsManager<T> : SingletonData<T> where T : new()
{
    /// <summary>
    /// Key of the advertiser currently chosen to serve video; the HasVideoAd getter can overwrite
    /// it as a side effect.
    /// </summary>
    private string _type;
    /// <summary>
    /// Models keyed by advertiser name and filled once in OnInit; GetCacheData passes null as the
    /// fallback for a key with no entry.
    /// </summary>
    private Dictionary<string, AdModelData> _ads;



    public AdsManager() { }


    /// <summary>
    /// Type that OnInit starts with and that WeightCount falls back to after each ad result.
    /// </summary>
    protected virtual string defaultType => AdvertisersName.Test;
    /// <summary>
    /// Keys OnInit turns into models; only Test, FyberReward and FyberInters map to a model class,
    /// so any other key gets no entry.
    /// </summary>
    protected virtual string[] adsKeys => new string[] { AdvertisersName.Test, AdvertisersName.FyberReward };
    public virtual bool HasVideoAd
    {
        get
        {
            /// 自适应广告平台
            bool result = false;

            AdModelData data = GetCacheData(_type);
            if (data != null)
            {
                result = data.HasVideoAd;
            }

            // The search runs only when the current type has no video, and it never picks Test, so
            // the fallback can only move to a real advertiser.
            if (!result)
            {
                foreach (var item in _ads)
                {
                   
                    if (item.Key == AdvertisersName.Test)
                    {
                        continue;
                    }
                    if (!item.Value.HasVideoAd)
                    {
                        continue;
                    }
                    // Changing _type here is what makes the ShowVideoAd call that follows use this
                    // advertiser.
                    _type = item.Key;
                    result = item.Value.HasVideoAd;

                    break;
                }
            }
            return result;
        }
    }


    /// <summary>
    /// Reads only the current type's model; it is false when that type has no model.
    /// </summary>
    public bool ClosedVideoAd
    {
        get
        {
            bool result = false;
            AdModelData data = GetCacheData(_type);
            if (data != null)
            {
                result = data.ClosedVideoAd;
            }
            return result;

        }
    }

    protected override void OnInit()
    {

        // One delay shared by the whole loop, and the value left after the loop is what gets
        // scheduled; every branch that sets it uses 0, so each model's Delay and the request delay
        // are both 0.
        float delay = 0;
        _type = defaultType;


        _ads = new Dictionary<string, AdModelData>();
        foreach (var item in adsKeys)
        {
            AdModelData adModelData = null;

            if (item == AdvertisersName.Test)
            {
                adModelData = new AdTestModelData();
            }
            else if (item == AdvertisersName.FyberReward)
            {
                adModelData = new AdFyberRewardModelData();
                delay = 0;
            }
            else if (item == AdvertisersName.FyberInters)
            {
                adModelData = new AdFyberIntersModelData();
                delay = 0;
            }

            if (adModelData != null)
            {
                // Routes each model's play result back here, so the chosen type goes back to the
                // default after any ad.
                adModelData.OnPlayAdResult = ReloadAds;
                adModelData.Delay = delay;
                // Assigning by indexer means a key repeated in adsKeys replaces the earlier model
                // instead of throwing.
                _ads[item] = adModelData;
            }
        }
        // Only resets _type to defaultType; no weights are read.
        WeightCount();
        ScheduleRequestVideoAd(delay);
    }

    public void WeightCount()
    {
        _type = defaultType;
    }

    public AdModelData GetCacheData(string type)
    {
        return DictionaryConvert.objectValue(_ads, type, (AdModelData)null);
    }

    /// <summary>
    /// Each model except Vungle is asked to schedule its own request after the given delay.
    /// </summary>
    public void ScheduleRequestVideoAd(float delay = 0f)
    {
        foreach (var item in _ads)
        {
            if (item.Key == AdvertisersName.Vungle)
            {
                continue;
            }

            item.Value.ScheduleRequestVideoAd(delay);
        }
    }

    /// <summary>
    /// Forwards a raw AppLovin event string to that model; it does nothing when no AppLovin model
    /// is registered, as with the default keys.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {
        AdModelData adModelData = GetCacheData(AdvertisersName.AppLovin);

        if (adModelData != null)
        {
            adModelData.HandlerEvent(ev);
        }
     
    }

    /// <summary>
    /// HasVideoAd must run first because it can switch _type; if no video is available or the show
    /// fails, the current model is asked to request again and false is returned.
    /// </summary>
    public bool ShowVideoAd()
    {
        if (!HasVideoAd)
        {
            Debug.Log("正在播放广告 没有广告可以播放");
            AgainRequestVideoAds();
            return false;
        }
        Debug.Log("正在播放广告 type " + _type);
        bool played = false;
        AdModelData adModelData = GetCacheData(_type);
        if (adModelData != null)
        {
            played = adModelData.ShowVideoAd();
        }

        if (!played)
        {
            AgainRequestVideoAds();
        }


        Debug.Log("正在播放广告 played " + played);
        return played;
    }

    /// <summary>
    /// The rewarded flag is not read; any result just resets the chosen type.
    /// </summary>
    private void ReloadAds(bool rewarded)
    {
        WeightCount();

    }


    /// <summary>
    /// 是否暂停的回调 现在vungle用到
    /// </summary>
    public void onPause()
    {
        // Only the Vungle model receives pause and resume; it is a no-op when that model is not
        // registered.
        AdModelData adModelData = GetCacheData(AdvertisersName.Vungle);
        if (adModelData != null)
        {
            adModelData.onPause();
        }
    }

    public void onResume()
    {
        AdModelData adModelData = GetCacheData(AdvertisersName.Vungle);
        if (adModelData != null)
        {
            adModelData.onResume();
        }

    }

    /// <summary>
    /// Re-requests only on the current type's model, and silently returns when that type has no
    /// model.
    /// </summary>
    public void AgainRequestVideoAds()
    {
        AdModelData adModelData = GetCacheData(_type);
        if (adModelData == null)
        {
            return;
        }
        adModelData.AgainRequestVideoAds();
    }

}
