/// <summary>
/// Two chef UI choices; Chef is 0, so an unset field reads Chef.
/// </summary>
public enum ChefUIType
{
	Chef,
	Gourmet,
}
