/*
 * Finds the open gastronome window and passes its main node as target, area and background, so the
 * whole window is highlighted.
 */
using FairyGUI;
using UnityEngine;

public class Guide4GuideStep6 : NPCGuideStep
{
    public Guide4GuideStep6()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = SingletonData<PopupManager>.Instance.GetWindow("GastronomeMainNode");
        GastronomeInfoUI.GastronomeMainNode node = window.MainNode as GastronomeInfoUI.GastronomeMainNode;

        SetGestures(node, node, node);
    }
}
