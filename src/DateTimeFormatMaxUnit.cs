/// <summary>
/// The largest unit a formatted time uses; Auto is 0, the default.
/// </summary>
public enum DateTimeFormatMaxUnit
{
    Auto,
    Minute,
}
