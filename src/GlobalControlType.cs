/// <summary>
/// Who is in control: User (0, the default) or Guide (1).
/// </summary>
public enum GlobalControlType
{
	User,
	Guide,
}
