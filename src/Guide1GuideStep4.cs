/*
 * Guide step that fetches the MergeFoodMainNode popup window and aims the gesture at its close
 * button, passing that button for all three targets.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using MergeFoodUI;
using UnityEngine;
using DG.Tweening;

public class Guide1GuideStep4 : NPCGuideStep
{
	public Guide1GuideStep4() : base()
	{
	}
	public override void StepProcess()
	{
		base.StepProcess();
		IPopupWindow mergeFoodNode = SingletonData<PopupManager>.Instance.GetWindow("MergeFoodMainNode");
		// The cast requires the window's MainNode to be a MergeFoodMainNode.
		MergeFoodMainNode mainNode = (MergeFoodMainNode)mergeFoodNode.MainNode;
		SetGestures(mainNode.closeButton,mainNode.closeButton,mainNode.closeButton,null);
	}
}
