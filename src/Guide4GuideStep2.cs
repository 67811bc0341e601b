/*
 * Finds the open shop window by name and points gestures at its epocureTapBtn, using the window's
 * tap guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide4GuideStep2 : NPCGuideStep
{
    public Guide4GuideStep2()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("ShopMainNode");
        ShopUI.ShopMainNode node = window.MainNode as ShopUI.ShopMainNode;

        SetGestures(node.mainNode.epocureTapBtn, node.mainNode.epocureTapBtn, node.tapGuideNode);
    }
}
