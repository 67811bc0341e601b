/*
 * Dialogue step that closes the first guide by making the buttons and lists that Guide1GuideStep1
 * hid visible again.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class Guide1GuideStep9 : NPCDialogueStep
{
    public Guide1GuideStep9() : base()
    {
    }
    public override void StepEnd()
    {
        var educationNode = EducationUI.EducationNode.Instance;

        educationNode.tableNode.speedBtn.visible = true;
        educationNode.tableNode.shopBtn.visible = true;
        educationNode.handbookBtn.visible = true;
        educationNode.worldMapBtn.visible = true;
        educationNode.gastronomeList.visible = true;
        educationNode.gastronomeList1.visible = true;
        educationNode.gastronomeList2.visible = true;
        educationNode.rightBtnList.visible = true;

        // The base StepEnd runs after the controls are restored, so they are visible again before
        // the step finishes ending.
        base.StepEnd();
    }
}
