/*
 * Guide step that creates food with id 2 on the plate at index 3, marked with the Guide food
 * source.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using MergeFoodUI;
using UnityEngine;

public class Guide1GuideStep7 : NPCGuideStep
{
	public Guide1GuideStep7() : base()
	{
	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		educationNode.unitMgr.createFoodById(2, FoodSource.Guide, educationNode.unitMgr.plates[3]);
	}
}
