/*
 * Points gestures at the education node's world map button, using its world map guide node as the
 * background.
 */
using FairyGUI;
using UnityEngine;

public class Guide4GuideStep7 : NPCGuideStep
{
    public Guide4GuideStep7()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;

        SetGestures(node.worldMapBtn,node.worldMapBtn,node.worldMapGuideNode);
    }
}
