/*
 * Points gestures at the world map button, using the world map guide node as the background. These
 * are the same targets as in Guide4GuideStep7.
 */
using FairyGUI;
using UnityEngine;

public class Guide6GuideStep1 : NPCGuideStep
{
    public Guide6GuideStep1()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;

        SetGestures(node.worldMapBtn, node.worldMapBtn, node.worldMapGuideNode);
    }
}
