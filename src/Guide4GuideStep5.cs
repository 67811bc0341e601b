/*
 * Finds the open shop window by name and points gestures at its close button, using the window's
 * close guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide4GuideStep5 : NPCGuideStep
{
    public Guide4GuideStep5()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("ShopMainNode");
        ShopUI.ShopMainNode node = window.MainNode as ShopUI.ShopMainNode;

        SetGestures(node.closeButton, node.closeButton, node.closeGuideNode);
    }
}
