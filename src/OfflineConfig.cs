/*
 * Keeps the raw offline config dictionary and reads gem and ads rates, a min and a max time, and a
 * cost list fetched from CostDataHandler by the entry costId.
 */
using System.Collections.Generic;

public class OfflineConfig
{
	public Dictionary<string, object> Config { get; private set; }
	public float gemRate { get; private set; }
	public float adsRate { get; private set; }
	public int minTime { get; private set; }
	public int maxTime { get; private set; }
	public List<ObjectKeyCount> costList { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		// The dictionary passed in is kept by reference, not copied.
		Config = config;
		gemRate = DictionaryConvert.floatValue(Config, "gemRate");
		adsRate = DictionaryConvert.floatValue(Config, "adsRate");
		minTime = DictionaryConvert.intValue(Config, "minTime");
		maxTime = DictionaryConvert.intValue(Config, "maxTime");
        costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(DictionaryConvert.intValue(Config, "costId"));
	}
}
