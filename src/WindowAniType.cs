/// <summary>
/// Three WindowAniType values, Normal, Small and Middle, numbered 0, 1 and 2.
/// </summary>
public enum WindowAniType
{
    Normal,
    Small,
    Middle,
}
