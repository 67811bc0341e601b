/*
 * Finds the open event alert window by name and points gestures at its ok button, using the
 * window's guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide6GuideStep4 : NPCGuideStep
{
    public Guide6GuideStep4()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("EventAlertMainNode");
        CommonUI.EventAlertMainNode node = window.MainNode as CommonUI.EventAlertMainNode;

        SetGestures(node.mainNode.okButton, node.mainNode.okButton, node.mainNode.guideNode);
    }
}
