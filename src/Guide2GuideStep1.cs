/*
 * Guide step that points the gesture at the highest-id food still in Object status and ends on the
 * next of these events: a click on the education node, a touch-block button notification, or a
 * popup being shown or hidden. StepProcess adds the click handler as a capture, and both StepEnd
 * and StepComplete remove it.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using DG.Tweening;

public class Guide2GuideStep1 : NPCGuideStep
{
	public Guide2GuideStep1() : base()
	{
		NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification" , this , msg =>{
			CheckCanStepEnd();
		});
		NotificationCenter.Default.Register("PopupWindowOnHideNotification" , this , msg=>{
            CheckCanStepEnd();
		});
		NotificationCenter.Default.Register("PopupWindowOnShowNotification" , this , msg =>{
			CheckCanStepEnd();
		});
	}

	void CheckCanStepEnd(EventContext context = null)
	{
		// Events that arrive while GuideConfig is null do nothing, so the step ends only after it
		// has a config.
		if (GuideConfig != null)
		{
			StepEnd();
		}
 	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		Unit[] units = educationNode.unitMgr.foods;
		// 添加捕获，确保第一时间触发
		educationNode.onClick.AddCapture(CheckCanStepEnd);
		Food food = null;
		int foodId = 0;
		// Keeps the food with the largest id among those in Object status. Example: ids 3, 7 and 5
		// in Object status pick 7, and a food with id 9 in another status is passed over.
		foreach (Food item in units)
		{
			if (item.foodData.id > foodId && item.foodStatus == FoodStatus.Object)
			{
				food = item;
				foodId = item.foodData.id;
			}
		}
		GComponent node  = food.node;
		SetGestures(node, educationNode, educationNode, null);

		SetGesturesMoveAnimation(educationNode.tableNode.startNode);
	}

    public override void StepEnd()
    {
		var educationNode =  EducationUI.EducationNode.Instance;
		educationNode.onClick.RemoveCapture(CheckCanStepEnd);
        base.StepEnd();
	}

    public override void StepComplete()
    {
		var educationNode =  EducationUI.EducationNode.Instance;
		educationNode.onClick.RemoveCapture(CheckCanStepEnd);
        base.StepComplete();
    }
}
