/*
 * Keeps the raw user config and its "levels" table, and records the highest "level" value found in
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUserConfig {
    public Dictionary<string, object> Config;
    public Dictionary<string, object> LevelsConfig = new Dictionary<string, object>();
    public int MaxUserLevel { get; private set; }
    
    public void ReloadConfig(Dictionary<string, object> config) {
        if (DictionaryConvert.isEmpty(config)) {
            return;
        }
        Config = config;

        var levelsConfig = DictionaryConvert.dictionaryValue(Config, "levels", new Dictionary<string, object>());
        // Level entries from earlier loads stay because of the merge, but MaxUserLevel below is
        // computed only from this call's levels.
        DictionaryConvert.addEntriesFromDictionary(LevelsConfig, levelsConfig);

        MaxUserLevel = 0;
        foreach (var element in levelsConfig) {
            int level = DictionaryConvert.intValue(ObjectConvert.toDictionary(element.Value), "level");
            MaxUserLevel = Mathf.Max(MaxUserLevel, level);
        }

    }
}
