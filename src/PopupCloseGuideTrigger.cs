/*
 * Trigger re-checked whenever a popup window hides; it fires only when no popup is left on top. It
 * registers with this instance as the key, and ClearNotification removes that registration.
 */
using GameLib.NotificationCenter;

public class PopupCloseGuideTrigger : GuideTrigger
{
    public PopupCloseGuideTrigger()
    {
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", this, triggerEvent);
    }

    private void triggerEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification", this, triggerEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;
        IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if (topWindow != null)
        {
            return;
        }

        Triggered = true;
    }
}
