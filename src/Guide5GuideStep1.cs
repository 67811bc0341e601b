/*
 * Highlights the quick-buy button and ends the guide once the player clicks the education node, a
 * popup opens or closes, a touch-block notification arrives, or the plates become full.
 * ProcessUpdateStatus polls plate fullness every half second. The click capture added in
 * StepProcess is removed in both StepEnd and StepComplete, so it does not outlive the step.
 */
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

public class Guide5GuideStep1 : NPCGuideStep
{
    /// <summary>
    /// Holds the seconds accumulated since the last plate check; it resets to 0 at each check.
    /// </summary>
    private float _currentDelay;
    private float _delay;

    public Guide5GuideStep1()
    {
        NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, msg => CheckCanStepEnd());
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", this, msg => CheckCanStepEnd());
        NotificationCenter.Default.Register("PopupWindowOnShowNotification", this, msg => CheckCanStepEnd());
    }

    /// <summary>
    /// A null GuideConfig means the step has been cleared, so late notifications or clicks are
    /// ignored. The optional context parameter lets this one method serve both as the notification
    /// callback and as the click capture handler.
    /// </summary>
    private void CheckCanStepEnd(EventContext context = null)
    {
        if (GuideConfig == null)
            return;
        StepEnd();
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        EducationUI.QuickBuyBtn quickBuyButton = node.quickBuyButton;
        node.onClick.AddCapture(CheckCanStepEnd);
        // The quick-buy button is the pointer target, while the whole node acts as area and
        // background.
        SetGestures(quickBuyButton, node, node);
        _currentDelay = 0f;
        _delay = 0.5f;
    }

    protected override void ProcessUpdateStatus()
    {
        base.ProcessUpdateStatus();

        // This is a throttle: with a delay of 0.5 seconds at 60 fps, the plate check runs about
        // once every 30 frames.
        _currentDelay += Time.deltaTime;
        if (_currentDelay < _delay)
            return;
        _currentDelay = 0;

        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        if (node.unitMgr.getPlateFull())
        {
            StepEnd();
        }
    }

    /// <summary>
    /// The click capture is removed before the base ends the guide, so no further click can call
    /// StepEnd again.
    /// </summary>
    public override void StepEnd()
    {
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        node.onClick.RemoveCapture(CheckCanStepEnd);
        base.StepEnd();
    }

    public override void StepComplete()
    {
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        node.onClick.RemoveCapture(CheckCanStepEnd);
        base.StepComplete();
    }
}
