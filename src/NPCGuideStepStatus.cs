/// <summary>
/// NPC guide step states; None is 0, and ShowIn, ShowText and ShowOut each follow their Prepare
/// state.
/// </summary>
public enum NPCGuideStepStatus
{
    None,
    ShowInPrepare,
    ShowIn,
    ShowTextPrepare,
    ShowText,
    ShowTextEnd,
    ShowOutPrepare,
    ShowOut,
}
