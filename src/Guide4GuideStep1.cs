/*
 * Points gestures at the education node's shop button, using the table node's shop guide node as
 * the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide4GuideStep1 : NPCGuideStep
{
    public Guide4GuideStep1()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;

        SetGestures(node.shopButton, node.shopButton, node.tableNode.shopGuideNode);
    }
}
