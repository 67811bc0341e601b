/*
 * Guide step that checks every half second for the popup window named by Config.ResourceName and
 * completes once that window reports OnShowWindow.
 */
using FairyGUI;
using UnityEngine;
public class PopupCheckGuideStep : NPCGuideStep
{
	private float _currentDelay;
	private float _delay;
	public override void StepProcess()
	{
		base.StepProcess();
		_currentDelay = 0;
		_delay = 0.5f;
	}

	protected override void ProcessUpdateStatus()
	{
		base.ProcessUpdateStatus();
		_currentDelay += Time.deltaTime;
		if(_currentDelay < _delay)
		{
			return;
		}
		// Resetting the timer spaces the checks 0.5 s apart instead of running one on every
		// update.
		_currentDelay = 0;
		var popupWindowBase = SingletonData<PopupManager>.Instance.GetWindow(Config.ResourceName);
		if(popupWindowBase != null && popupWindowBase.OnShowWindow)
		{
			HandlerStepComplete();
		}
	}
}
