/*
 * Reads one unlock condition from a config dictionary and picks its type from which keys are
 * present. The check order is foodId, then exp (which also reads level), then level alone.
 */
using System;
using System.Collections.Generic;

public class UnlockConditionConfig
{
	public UnlockConditionConfig()
	{
	}
	public Dictionary<string, object> Config { get; private set; }
	public int UnlockId { get; private set; }
	public UnlockConditionType Type { get; private set; }
	public int FoodId { get; private set; }
	public int Level { get; private set; }
	public int Exp { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		Config = config;

		UnlockId = Config.intValue("unlockId");
		object obj;
		// foodId takes precedence: a dictionary with both foodId and level yields a FoodId
		// condition and leaves Level unread.
		if(Config.TryGetValue("foodId", out obj))
		{
			FoodId = ObjectConvert.toInt(obj);
			Type = UnlockConditionType.FoodId;
		} 
		else if(Config.TryGetValue("exp", out obj))
		{
			Level = Config.intValue("level");
			Exp = ObjectConvert.toInt(obj);
			Type = UnlockConditionType.LevelAndExp;
		} 
		else if(Config.TryGetValue("level", out obj))
		{
			Level = ObjectConvert.toInt(obj);
			Type = UnlockConditionType.Level;
		}
	}
}
