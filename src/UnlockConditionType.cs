/// <summary>
/// Three kinds of unlock condition: a food id, level with experience, or level alone.
/// </summary>
public enum UnlockConditionType
{
	FoodId,
	LevelAndExp,
	Level,
}
