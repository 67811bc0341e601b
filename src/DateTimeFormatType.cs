/// <summary>
/// How a date or time is formatted: Normal (0, the default) or Clock.
/// </summary>
public enum DateTimeFormatType
{
    Normal,
    Clock,
}
