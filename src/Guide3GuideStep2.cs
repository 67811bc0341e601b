/*
 * Finds the open prop window by name and points gestures at its gem button, using the window's buy
 * guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide3GuideStep2 : NPCGuideStep
{
    public Guide3GuideStep2()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("PropMainNode");
        PropUI.PropMainNode node = window.MainNode as PropUI.PropMainNode;

        SetGestures(node.mainNode.gemBtn, node.mainNode.gemBtn, node.buyGuideNode);
    }
}
