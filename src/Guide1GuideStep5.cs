/*
 * Guide step that aims the gesture from the first food unit to the education node's guide node and
 * animates the table's start node.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class Guide1GuideStep5 : NPCGuideStep
{
	public Guide1GuideStep5() : base()
	{
	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		Unit[] units = educationNode.unitMgr.foods;
		GComponent node1  = units[0].node;
		SetGestures(node1,node1,educationNode.guideNode,null);
		SetGesturesMoveAnimation(educationNode.tableNode.startNode);
	}
}
