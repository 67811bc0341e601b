/*
 * Loads reward definitions from a protobuf file into a map keyed by reward id, and reads reward
 * lists or a config's first reward from that map.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class RewardDataHandler : ConfigHandler<RewardDataHandler>
{
	public RewardConfigRoot ConfigRoot {
		get;
		private set;
	}

	protected override void OnInit()
	{
		isProtobuf = true;
		_configRelativeURL = "reward.bytes";
	}
	
	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		
		ConfigRoot = RewardConfigRoot.Parser.ParseFrom(textAsset.bytes);
	}
	
	public ObjectKeyCount GetFirstReward(int rewardId)
	{
		return GetRewardConfig(rewardId).FirstReward;
	}
	
	public List<ObjectKeyCount> GetRewardList(int rewardId)
	{
		// The MapField indexer throws KeyNotFoundException for an unknown reward id, as it does in
		// GetRewardConfig.
		return RepeatedFieldConvert.toList(ConfigRoot.Config[rewardId].List);
	}

	public Google.Protobuf.Collections.MapField<int, RewardConfig> GetRewardConfigs()
	{
		return ConfigRoot.Config;
	}

	public RewardConfig GetRewardConfig(int rewardId)
	{
		return ConfigRoot.Config[rewardId];
	}
}
