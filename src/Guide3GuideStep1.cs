/*
 * Points the guide gestures at the education node's speed button, using the table node's speed
 * guide node as the background area.
 */
using FairyGUI;
using UnityEngine;

public class Guide3GuideStep1 : NPCGuideStep
{
    public Guide3GuideStep1()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;

        SetGestures(node.speedButton, node.speedButton, node.tableNode.speedGuideNode);
    }
}
