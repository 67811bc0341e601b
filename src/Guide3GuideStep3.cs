/*
 * Finds the open prop window by name and points gestures at its close button, using the window's
 * close guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide3GuideStep3 : NPCGuideStep
{
    public Guide3GuideStep3()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("PropMainNode");
        PropUI.PropMainNode node = window.MainNode as PropUI.PropMainNode;

        SetGestures(node.closeButton, node.closeButton, node.closeGuideNode);
    }
}
