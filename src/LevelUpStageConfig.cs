/*
 * Loads one level's needed experience and its reward list, fetched by rewardId, and flags whether
 * that list contains the resourceGem or resourceGold key.
 */
using System.Collections.Generic;
using GameDataEditor;

public class LevelUpStageConfig 
{
	public int level;
	public long exp;
	public List<ObjectKeyCount> rewards;
	public bool existGem;
	public bool existGold;

	public void ReloadConfig(int level, Dictionary<string, object> config) {
		this.level = level;
		exp = DictionaryConvert.longValue(config, "needExp");
		var rewardId = DictionaryConvert.intValue(config, "rewardId");

		rewards = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(rewardId);

		foreach (var reward in rewards) {
			if (reward.Key == "resourceGem") existGem = true;
			if (reward.Key == "resourceGold") existGold = true;
		}
	}
}
