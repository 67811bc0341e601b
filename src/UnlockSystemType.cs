/// <summary>
/// Self is an alias of System with value 0, so the two compare equal.
/// </summary>
public enum UnlockSystemType
{
	System,
	Parent,
	Self = System,
}
