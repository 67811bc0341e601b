/*
 * Builds a tree of unlock settings from nested dictionaries. A dictionary with "unlockId" is a
 * leaf system, which takes its flags and its unlock condition by that id from
 * UnlockSystemDataHandler. Any other dictionary is a parent, and each of its entries becomes a
 * child parsed the same way and keyed by its name. GetChildSystemConfig walks the tree one key at
 * a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnlockSystemConfig
{
	public Dictionary<string, object> Config { get; private set; }
    public string Key { get; set; }
	public UnlockSystemType Type { get; private set; }
	public int UnlockId { get; private set; }
    public bool HideUnlockUI { get; private set; }
    public bool TriggerGuide { get; private set; }
    public UnlockConditionConfig UnlockConditionConfig { get; private set; }
    public Dictionary<string, UnlockSystemConfig> Configs { get; private set; }
    public void ReloadConfig (Dictionary<string, object> config) {
		Config = config;
		object id;
		// The presence of "unlockId" alone decides leaf versus parent.
		if (Config.TryGetValue ("unlockId", out id)) {
            Type = UnlockSystemType.System;
            Configs = null;
			UnlockId = ObjectConvert.toInt(id);

			HideUnlockUI = DictionaryConvert.boolValue (Config, "hideUnlockUI");
			TriggerGuide = DictionaryConvert.boolValue (Config, "triggerGuide");

			// The unlock conditions in UnlockSystemDataHandler must be loaded before this config.
			UnlockConditionConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig (UnlockId);

		} else {
            Type = UnlockSystemType.Parent;
            UnlockId = 0;
			HideUnlockUI = false;
			TriggerGuide = false;
            UnlockConditionConfig = null;
            Configs = new Dictionary<string, UnlockSystemConfig>();
            // Every value of a parent is treated as a nested dictionary.
            foreach (var element in Config) {
                var childConfig = new UnlockSystemConfig();
                childConfig.Key = element.Key;
                childConfig.ReloadConfig(
                    ObjectConvert.toDictionary(element.Value)
                );
                Configs.Add(element.Key, childConfig);
            }
		}
	}

    public UnlockSystemConfig GetChildSystemConfig(string key) {
        if (Type == UnlockSystemType.System) {
            return null;
        }
        // Returns null when the key is absent.
        return DictionaryConvert.objectValue(Configs, key, (UnlockSystemConfig)null);
    }
}
