/// <summary>
/// Two lowercase string keys for scenes: main and event.
/// </summary>
public class EduScene
{
	public const string Main = "main";
	public const string Event = "event";
}
