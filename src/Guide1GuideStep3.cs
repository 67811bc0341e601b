/*
 * Guide step that passes the second food unit and the cutting board's guide node to SetGestures,
 * and runs the gesture move animation on the first unit.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using MergeFoodUI;
using UnityEngine;
using DG.Tweening;

public class Guide1GuideStep3 : NPCGuideStep
{
	public Guide1GuideStep3() : base()
	{
	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		Unit[] units = educationNode.unitMgr.foods;
		GComponent node1  = units[0].node;
		GComponent node2  = units[1].node;
		// With drag off on the first unit, only the second one can be moved.
		node1.draggable = false;
		SetGestures(node2,node2,educationNode.tableNode.cuttingBoardNode.guideNode,null);
		SetGesturesMoveAnimation(node1);
	}
}
