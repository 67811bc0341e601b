/// <summary>
/// Five gesture directions; Left is 0, so an unset value reads Left.
/// </summary>
public enum GesturesType
{
    Left,
    LeftOblique,
    Right,
    Top,
    Down,
}
