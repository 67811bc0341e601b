/// <summary>
/// Guide layer touch handling: Normal (0, the default) or Block (1).
/// </summary>
public enum GuideNodeLayerTouchStatus
{
    Normal,
    Block,
}
