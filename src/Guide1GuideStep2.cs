/*
 * Guide step that aims the gesture at the quick-buy button and completes after two quick-buy
 * notifications.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using DG.Tweening;

public class Guide1GuideStep2 : NPCGuideStep
{
	private int _currentCount;

	public Guide1GuideStep2() : base()
	{
		// Registered in the constructor, so counting starts when the step object is created; each
		// notification re-aims the gesture.
		NotificationCenter.Default.Register("QuickBuyNotification" , this , msg =>{
			_currentCount += 1;
			var educationNode =  EducationUI.EducationNode.Instance;
			SetGestures(educationNode.quickBuyButton,educationNode.quickBuyButton,educationNode.tableNode.quickBuyGuideNode,null);
			// Example: the first notification makes the count 1 and only re-aims; the second makes
			// it 2 and completes the step.
			if(_currentCount >= 2)
			{
				HandlerStepComplete();
			}
		});
	}
	public override void StepProcess()
	{
		base.StepProcess();
		var educationNode =  EducationUI.EducationNode.Instance;
		SetGestures(educationNode.quickBuyButton,educationNode.quickBuyButton,educationNode.tableNode.quickBuyGuideNode,null);
		

	}
}
