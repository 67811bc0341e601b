/*
 * Builds a reward list for each food index of every event from the collect config, and records
 * which food rewards the player has claimed. Loading needs EventDataHandler's events and
 * RewardDataHandler's configs to be available already. Claim flags live in the "reward" dictionary
 * inside the saved user data.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class CollectDataHandler : DataHandler<CollectDataHandler> {

	private Dictionary<string, List<ObjectKeyCount>> _collectConfigs;

	public CollectDataHandler() {
	}

	#region implemented abstract members of DataHandler

	protected override void OnInit ()
	{
		_configRelativeURL = "collect.json";
		_tableName = "collect";
		_collectConfigs = new Dictionary<string, List<ObjectKeyCount>> ();
	}

	protected override void OnLoadConfig (TextAsset textAsset)
	{
		base.OnLoadConfig (textAsset);
	}

	private Dictionary<string, object> _rewardDatas;

	protected override void OnLoadUserData ()
	{
		base.OnLoadUserData ();

		foreach (EventData eventData in EventDataHandler.Instance.allEventDataList) {
			Dictionary<string, object> dict = ObjectConvert.toDictionary (_config [eventData.config.Key]);
			object lastRewardIdObj = null;
			object value = null;
			int maxIndex = eventData.config.MaxFoodId;
			for (int index = 0; index < maxIndex; ++index) {
				int key = index + 1;
				// A food index missing from the config reuses the previous index's reward id; for
				// example, entries "1"→10 and "3"→12 with MaxFoodId 4 give ids 10, 10, 12, 12.
				if (!dict.TryGetValue (key.ToString (), out value)) {
					value = lastRewardIdObj;
				}
				lastRewardIdObj = value;
				int rewardId = ObjectConvert.toInt (value);
				// Each key joins the event's food key and the 1-based index as text.
				_collectConfigs [eventData.foodKey + key] = ConfigHandler<RewardDataHandler>.Instance.GetRewardList (rewardId);
			}
		}
		
		_rewardDatas = DictionaryConvert.dictionaryValue (_userData, "reward");
		if (_rewardDatas == null) {
			_rewardDatas = new Dictionary<string, object> ();
			// Attaching the new dictionary to _userData makes later claim flags part of the saved
			// data.
			_userData ["reward"] = _rewardDatas;
		}
	}

	public override void CleanCacheData ()
	{
	}

	#endregion

	/// <summary>
	/// Returns false if the key was already claimed; otherwise it marks the key and returns true.
	/// Nothing is persisted here.
	/// </summary>
	public bool saveClaimFoodReward(string key) {
		bool old = DictionaryConvert.boolValue (_rewardDatas, key, false);
		if (old)
			return false;
		_rewardDatas [key] = true;
		return true;
	}

	public List<ObjectKeyCount> getRewardList(string key) {
		return DictionaryConvert.objectValue (_collectConfigs, key, null as List<ObjectKeyCount>);
	}

	public bool getClaimFoodReward(string key) {
		return DictionaryConvert.boolValue (_rewardDatas, key, false);
	}
}
