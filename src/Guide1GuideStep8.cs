/*
 * Guide step that aims the gesture at the food unit at index 1, passing that node for every
 * gesture target.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using MergeFoodUI;
using UnityEngine;

public class Guide1GuideStep8 : NPCGuideStep
{
	public Guide1GuideStep8() : base()
	{
	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		Unit[] units = educationNode.unitMgr.foods;
		GComponent node1  = units[1].node;
		SetGestures(node1,node1,node1,null);
	}
}
