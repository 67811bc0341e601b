/*
 * Guide trigger that re-checks itself whenever the back-home check notification is posted. It
 * fires only when the education node instance exists, the education scene is active and no popup
 * window is open. The constructor registers the handler under a fixed string key, and
 * ClearNotification removes it with that same key and handler.
 */
using GameLib.NotificationCenter;

public class BackHomeGuideTrigger : GuideTrigger
{
    private const string BackHomeGuideTriggerKey = "BackHomeGuideTrigger";

    public BackHomeGuideTrigger()
    {
        NotificationCenter.Default.Register("BackHomeGuideCheckNotification", BackHomeGuideTriggerKey, BackHomeEvent);
    }

    private void BackHomeEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", BackHomeGuideTriggerKey, BackHomeEvent);
    }

    /// <summary>
    /// Triggered is cleared first, so each early return leaves the trigger unfired.
    /// </summary>
    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.Instance == null)
        {
            return;
        }

        if (Global.Instance.IsEduScene() == false)
            return;
        IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if (topWindow != null)
            return;

        Triggered = true;
    }
}
