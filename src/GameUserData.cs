/*
 * Holds player level and experience, plus the level table used to apply experience gains.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUserData : PlayerData, IReloadData {

    public GameUserConfig Config;
    public double exp { get; private set; }

    public int MaxUserLevel {
        get {
            return Config.MaxUserLevel;
        }
    }

    /// <summary>
    /// Skips the base ReloadData and reads the level only from "level".
    /// </summary>
    public override void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        DictionaryConvert.addEntriesFromDictionary(_data, data);
        userLevel = DictionaryConvert.intValue(_data, "level");

        exp = ObjectConvert.toDouble(
            DictionaryConvert.objectValue(_data, "exp", (object)null)
        );
    }

    public void ReloadConfig(Dictionary<string, object> config) {
        // Created lazily, so MaxUserLevel and UserAddExp need ReloadConfig to have run first.
        if (Config == null) {
            Config = new GameUserConfig();
        }
        Config.ReloadConfig(config);
    }

    /// <summary>
    /// Works on the caller's ref values, not on this object's fields. Returns false without
    /// changing anything when there is no level table or the level is already at max.
    /// </summary>
    public bool UserAddExp(double addExp, ref int userLevel, ref double exp ) {
        if (DictionaryConvert.isEmpty(Config.LevelsConfig)) {
            return false;
        }
        if (userLevel >= MaxUserLevel) {
            return false;
        }

        while (addExp > 0) {
            var levelConfig = DictionaryConvert.dictionaryValue(
                Config.LevelsConfig, ObjectConvert.toString(userLevel), (Dictionary<string, object>)null
            );
            var levelCost = ObjectConvert.toDouble(
                DictionaryConvert.objectValue(levelConfig, "needExp"), 0
            );
            // Example: level 3, exp 40, addExp 100, and needExp 120 for "3". The total 140 reaches
            // 120, so the level becomes 4 with 20 carried over; if "4" needs 200, exp ends at 20.
            if (exp + addExp >= levelCost ) {
                userLevel += 1;
                addExp = exp + addExp - levelCost;
                exp = 0;
            } else {
                exp += addExp;
                addExp = 0;
            }

            // Reaching the max level stops the loop with exp at 0, so leftover experience is
            // dropped.
            if (userLevel >= MaxUserLevel) {
                break;
            }

        }
        return true;
    }

    public Dictionary<string, object> toDictionary() {
        var result = new Dictionary<string, object>();
        result.Add("exp", exp);
        result.Add("level", userLevel);
        return result;
    }
}
