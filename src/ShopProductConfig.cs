/*
 * Holds one shop product, read from a config dictionary by ReloadConfig, which overwrites every
 * property and rebuilds the per-level reward table. LevelRewardId chooses the reward: the fixed
 * RewardId when it is not 0, otherwise the entry for the current user level, otherwise 0.
 * RewardKeyCount and CheckResourceEnough ask the reward and object handlers about the chosen
 * reward and the cost.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Purchasing;

public class ShopProductConfig {

	public Dictionary<string, object> Config { get; private set; }

	public int ProductId { get; private set; }
	public string Type { get; private set; }
	public int Order { get; private set; }
	public bool Visible { get; private set; }
	public int CostId { get; private set; }
	public int RewardId { get; private set; }
	public string Title { get; private set; }
	public string Desc { get; private set; }
	public float Price { get; private set; }
	public string Url { get; private set; }


	public ProductType ProductType { get; private set; }
	public string ProductIdentifier { get; private set; }
	public float Bonus { get; private set; }
	public bool IsHot { get; private set; }

	public Dictionary<int, ShopLevelRewardConfig> LevelRewards { get; private set; }

	public ServerErrorCode CheckResourceEnough {
		get {
			// Asks the object handler whether the cost item is affordable; the answer comes back
			// as a ServerErrorCode.
			return ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(CostId);
		}
	}

	public int LevelRewardId {
		get {
			// A fixed reward id takes priority over any level table entry.
			if (RewardId != 0) {
				return RewardId;
			}

			// Only an exact level match counts; for example, table {5: 20} at level 6 yields 0.
			ShopLevelRewardConfig rewardConfig = GetLevelReward(DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
			if (ObjectConvert.isNull(rewardConfig)) {
				return 0;
			}

			return rewardConfig.RewardId;
		}
	}

	public ObjectKeyCount RewardKeyCount{
		get{
			return ConfigHandler<RewardDataHandler>.Instance.GetFirstReward (LevelRewardId);
		}
	}

	public ShopLevelRewardConfig GetLevelReward(int level) {
		// Gives null when LevelRewards has no entry for the level.
		return DictionaryConvert.objectValue<int, ShopLevelRewardConfig>(LevelRewards, level, null);
	}

	public void ReloadConfig(Dictionary<string, object> config) {
		Config = config;

		// Missing keys fall back to the helper's defaults; productId falls back to 0 explicitly.
		ProductId = DictionaryConvert.intValue(Config, "productId", 0);
		Type = DictionaryConvert.stringValue(Config, "type");
		Order = DictionaryConvert.intValue(Config, "order");
		Visible = DictionaryConvert.boolValue(Config, "visible");
		CostId = DictionaryConvert.intValue(Config, "costId");
		RewardId = DictionaryConvert.intValue(Config, "rewardId");
		Title = DictionaryConvert.stringValue(Config, "title");
		Desc = DictionaryConvert.stringValue(Config, "desc");
		Price = DictionaryConvert.floatValue(Config, "price");
		Url = DictionaryConvert.stringValue(Config, "url");
		Bonus = DictionaryConvert.floatValue(Config, "bonus");
		IsHot = DictionaryConvert.boolValue(Config, "isHot");

		ProductIdentifier = DictionaryConvert.stringValue(Config, "productIdentifier");
		// Stored as an int and cast to Unity IAP's ProductType enum.
		ProductType = (ProductType)DictionaryConvert.intValue(Config, "productType");


		// The table is replaced rather than added to, so levels from an earlier load are dropped.
		LevelRewards = new Dictionary<int, ShopLevelRewardConfig>();
		Dictionary<string, object> levelRewards = DictionaryConvert.dictionaryValue(Config, "levelRewards");
		if (!DictionaryConvert.isEmpty(levelRewards)) {
			foreach (KeyValuePair<string, object> kv in levelRewards) {
				ShopLevelRewardConfig levelRewardConfig = new ShopLevelRewardConfig();
				// Config keys are strings; for example, "10": 3 becomes level 10 with reward 3.
				levelRewardConfig.Level = ObjectConvert.toInt(kv.Key);
				levelRewardConfig.RewardId = ObjectConvert.toInt(kv.Value);

				LevelRewards.Add(levelRewardConfig.Level, levelRewardConfig);
			}
		}
	}
}
