/*
 * Points gestures at the gem button of the shop window's chef cell, using that cell's buy guide
 * node as the background area.
 */
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

public class Guide4GuideStep4 : NPCGuideStep
{
    public Guide4GuideStep4()
    {
        // A failed chef purchase ends the whole guide through StepEnd. The registration is keyed
        // on this instance, so Stop removes it.
        NotificationCenter.Default.Register("ShopWindowBuyChefFailNotification", this, msg => StepEnd());
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("ShopMainNode");
        ShopUI.ShopMainNode node = window.MainNode as ShopUI.ShopMainNode;
        ShopUI.ChefCellNode cellNode = node.mainNode.getChefCellNode();

        SetGestures(cellNode.gemBtn, cellNode.gemBtn, cellNode.buyGuideNode);
    }
}
