/// <summary>
/// Three alert window modes; HideGoBtn is 0, so an unset field reads HideGoBtn.
/// </summary>
public enum EventAlertWindowType
{
	HideGoBtn,
	ShowGoBtn,
	ShowLock,
}
