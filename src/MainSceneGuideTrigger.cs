/// <summary>
/// Fires only when the main data's current event data is not an event and no popup window is on
/// top. It registers no notification, so it is checked only when a caller runs it.
/// </summary>
public class MainSceneGuideTrigger : GuideTrigger
{
    public MainSceneGuideTrigger()
    {
    }

    protected override void CheckTrigger()
    {
        Triggered = false;
        if (EducationUI.EducationNode.Instance.mainData.currentEventData.isEvent)
        {
            return;
        }
        IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if (topWindow != null)
            return;

        Triggered = true;
    }
}
