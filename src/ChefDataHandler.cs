/*
 * Keeps each chef's static config and its per-player state, and derives the gold multiplier from
 * unlocked chefs. OnLoadConfig must run before OnLoadUserData, because saved chefs are linked to
 * their configs by id. Any config without a saved entry then gets a fresh ChefData built from that
 * config, so every configured chef has state. Loading and unlockChef recompute mutiplyGold, and
 * SaveCacheData writes all chef states back under "list".
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ChefDataHandler : DataHandler<ChefDataHandler> {

	private Dictionary<int, ChefConfig> _chefConfigs;
	private Dictionary<int, ChefData> _chefDatas;

	#region implemented abstract members of DataHandler

	protected override void OnInit ()
	{
		_configRelativeURL = "chef.json";
		_tableName = "chef";
		_chefConfigs = new Dictionary<int, ChefConfig> ();
		_chefDatas = new Dictionary<int, ChefData> ();
	}
		
	protected override void OnLoadConfig (TextAsset textAsset)
	{
		base.OnLoadConfig (textAsset);
		
		List<object> list = DictionaryConvert.listValue (_config, "config");
		foreach (object obj in list) {
			ChefConfig chefConfig = new ChefConfig ();
			chefConfig.ReloadConfig (ObjectConvert.toDictionary (obj));
			// A later entry with the same id replaces the earlier one.
			_chefConfigs [chefConfig.id] = chefConfig;
		}
	}

	protected override void OnLoadUserData ()
	{
		base.OnLoadUserData ();
		List<object> list = DictionaryConvert.listValue (_userData, "list");
		if (list != null) {
			foreach (object obj in list) {
				ChefData data = new ChefData ();
				data.reloadDataByData (ObjectConvert.toDictionary (obj));
				// Every saved id must exist in the loaded configs; a missing one throws
				// KeyNotFoundException.
				data.Config = _chefConfigs [data.id];
				_chefDatas [data.id] = data;
			}
		}

		foreach (KeyValuePair<int, ChefConfig> pair in _chefConfigs) {
			ChefData data = null;
			if (_chefDatas.TryGetValue (pair.Key, out data))
				continue;

			data = new ChefData ();
			data.reloadDataByConfig (pair.Value);
			_chefDatas [data.id] = data;
		}

		updateMutiplyGold ();
	}

	public override void CleanCacheData ()
	{
		// Only player state is dropped; configs stay loaded.
		_chefDatas.Clear ();
	}

	#endregion

	public Dictionary<int, ChefConfig> chefConfigs { get { return _chefConfigs; } }
	public Dictionary<int, ChefData> chefDatas { get { return _chefDatas; } }
		
	public float mutiplyGold { get; private set; }

	public void unlockChef(ChefData data) {
		data.status = ChefStatus.Unlock;
		updateMutiplyGold();
	}

	public void unlockingChef(ChefData data) {
		// Only a locked chef moves to Unlocking. Unlocking chefs do not count toward the
		// multiplier, so no recompute is needed here.
		if (data.status != ChefStatus.Lock)
			return;

		data.status = ChefStatus.Unlocking;
	}
	
	/// <summary>
	/// Starts at 1 and adds multipleGold for each chef in Unlock status; for example, unlocked
	/// chefs with 0.5 and 0.25 give 1.75.
	/// </summary>
	public void updateMutiplyGold() {
		float mutiply = 1;
		foreach (KeyValuePair<int, ChefData> pair in _chefDatas) {
			if (pair.Value.status == ChefStatus.Unlock)
				mutiply += pair.Value.Config.multipleGold;
		}
		mutiplyGold = mutiply;
	}

	public override void SaveCacheData ()
	{
		List<object> list = new List<object> ();
		foreach (KeyValuePair<int, ChefData> pair in _chefDatas) {
			list.Add (pair.Value.toDictionary ());
		}
		_userData ["list"] = list;

		base.SaveCacheData ();
	}

	public List<ChefConfig> GetChefConfigList() {
		List<ChefConfig> chefConfigs = DictionaryConvert.getValuesList (_chefConfigs);
		chefConfigs.Sort (
			delegate(ChefConfig x, ChefConfig y) {
				return x.id.CompareTo (y.id);
			}
		);
		return chefConfigs;
	}
}
