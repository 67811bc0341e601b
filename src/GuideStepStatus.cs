/// <summary>
/// Five guide step states, from None (0, the default) to Complete (4).
/// </summary>
public enum GuideStepStatus
{
    None,
    Start,
    Prepare,
    Process,
    Complete,
}
