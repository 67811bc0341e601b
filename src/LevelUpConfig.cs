/*
 * Counts how many unlockable systems open at one player level. ReloadConfig stores the level and
 * walks the unlock configs held by UnlockSystemDataHandler, recursing into Parent entries and
 * skipping entries that hide their unlock UI or unlock on a condition other than level.
 */
using System.Collections.Generic;
using GameDataEditor;

public class LevelUpConfig
{
    public int level { get; private set; }

    public Dictionary<string, int> rewards { get; private set; }

    public LevelUpConfig() {
        rewards = new Dictionary<string, int>();
    }

    public void ReloadConfig(int level) {
        this.level = level;
        checkUnlockSystemConfig(DataHandler<UnlockSystemDataHandler>.Instance._unlockSystemConfigs, null);
    }

    void checkUnlockSystemConfig(Dictionary<string, UnlockSystemConfig> configs, string str) {
        foreach (var pair in configs) {
            var config = pair.Value;
            var key = config.Key;

            if (config.Type == UnlockSystemType.Parent) {
                checkUnlockSystemConfig(config.Configs, key);
                continue;
            }

            if (config.HideUnlockUI)
                continue;

            if (config.UnlockConditionConfig.Type != UnlockConditionType.Level)
                continue;

            if (config.UnlockConditionConfig.Level == level) {
                // Top-level entries count under their own key, while entries reached through a
                // Parent count under that parent's key, so two matches under one parent give that
                // parent a count of 2.
                var newKey = str == null ? key : str;
                int count = 0;
                rewards.TryGetValue(newKey, out count);
                rewards[newKey] = count + 1;
            }
        }
    }
}
