/*
 * Holds speed-up settings read from a config dictionary, falling back to defaults of 30 for
 * interval and 2 for rate. The cost list is resolved through CostDataHandler from "costId".
 */
using System.Collections.Generic;

public class SpeedupConfig
{
	public const float DefaultInterval = 30;
	public const float DefaultRate = 2;
	public SpeedupConfig()
	{
	}

	public Dictionary<string, object> Config { get; private set; }
	public float interval { get; private set; }
	public float rate { get; private set; }
	public List<ObjectKeyCount> costList { get; private set; }
	public float upperLimitTime { get; private set; }

	/// <summary>
	/// Each reload replaces every property, so values missing from the new dictionary revert to
	/// their defaults instead of keeping old values.
	/// </summary>
	public void ReloadConfig(Dictionary<string, object> config)
	{
		Config = config;
		interval = Config.floatValue("interval", DefaultInterval);
		rate = Config.floatValue("rate", DefaultRate);
		costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(Config.intValue("costId", 0));
		upperLimitTime = Config.floatValue("upperLimitTime", 0);
	}
}
