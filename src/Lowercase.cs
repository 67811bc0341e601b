/// <summary>
/// The lowercase string "none", kept as a compile-time constant.
/// </summary>
public static class Lowercase
{
    public const string None = "none";
}
