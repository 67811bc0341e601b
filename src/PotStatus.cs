// 0 is the state before the first Prepare, so that setting Prepare then shows it.
public enum PotStatus
{
	Prepare = 1,
	CookPrepare,
	Cook,
	CookOver,
	CookReset,
}
