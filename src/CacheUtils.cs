/// <summary>
/// Holds the prefix that FairyGUI package resource URLs begin with.
/// </summary>
public static class CacheUtils
{
    public const string URL_PREFIX = "ui://";
}
