/*
 * Trigger re-checked when the Guide5 check notification is posted. It fires only while the current
 * max id is below 8, the plates are not full, and the quick-buy button's canBuyStatus is not at
 * index 1.
 */
using GameLib.NotificationCenter;

public class Guide5Trigger : GuideTrigger
{
    public Guide5Trigger()
    {
        NotificationCenter.Default.Register("Guide5CheckNotification", this, triggerEvent);
    }

    private void triggerEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("Guide5CheckNotification", this, triggerEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.Instance.mainData.currentMaxId >= 8)
        {
            return;
        }

        if (EducationUI.EducationNode.Instance.unitMgr.getPlateFull())
        {
            return;
        }

        // Index 1 blocks the trigger, and any other index lets it continue.
        if(EducationUI.EducationNode.Instance.quickBuyButton.canBuyStatus.selectedIndex == 1)
        {
            return;
        }

        Triggered = true;
    }
}
