/// <summary>
/// Bit flags for animations to play; values combine, None sets none.
/// </summary>
[System.Flags]
public enum AnimationOption
{
    None = 0,
    ChefUnlock = 1 << 0,
    GuideUnlockSystem = 1 << 1,
}
