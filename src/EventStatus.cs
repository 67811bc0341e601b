/// <summary>
/// Integer status codes for an event: none, locked, unlocked or closed.
/// </summary>
public class EventStatus
{
	public const int None = 0;
	public const int Lock = 1;
	public const int Unlock = 2;
	public const int Close = 3;
}
