/*
 * Holds the local account fields: it merges incoming data into the stored dictionary, rereads its
 * fields, and writes them back with toDictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBaseUserData : PlayerBaseData, IReloadData {

    public string env { get; private set; }

    public string platformId { get; private set; }
    public string platformIdKey { get; private set; }
    public string platformAvatarPath { get; private set; }

    public string country { get; private set; }

    /// <summary>
    /// Checks only for null, so empty strings still count as bound, while platformAvatarPath needs
    /// both values non-empty.
    /// </summary>
    public bool LoginedBindPlatform {
        get {
            if (platformId == null || platformIdKey == null) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Does not call the base ReloadData, so avatar and lastLoginTime are not read here, and the
    /// name comes from the "name" key.
    /// </summary>
    public override void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        // Merges rather than replaces, so keys missing from a later update keep their earlier
        // values.
        DictionaryConvert.addEntriesFromDictionary<string, object>(_data, data);
        userId = DictionaryConvert.stringValue(_data, "userId");
        userName = DictionaryConvert.stringValue(_data, "name");

        // When "env" is absent, it falls back to the name of ClientEnv.MTESTING.
        env = DictionaryConvert.stringValue(_data, "env", ClientEnv.MTESTING.ToString());
        country = DictionaryConvert.stringValue(_data, "country"); 

        platformId = DictionaryConvert.stringValue(_data, "platformId");
        platformIdKey = DictionaryConvert.stringValue(_data, "platformIdKey");

        platformAvatarPath = null;
        if (!string.IsNullOrEmpty(platformIdKey) && !string.IsNullOrEmpty(platformId)) {
            platformAvatarPath = Global.Instance.GetPlatformAvatarPath(platformIdKey, platformId);
        }
    }

    public Dictionary<string, object> toDictionary() {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("userId", userId);
        // userName goes through the inherited getter, which for the local player returns the name
        // held by UserBaseDataHandler.
        dic.Add("name", userName);
        dic.Add("env", env);
        dic.Add("country", country);
        dic.Add("platformId", platformId);
        dic.Add("platformIdKey", platformIdKey);
        return dic;
    }
}
