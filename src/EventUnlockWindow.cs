/*
 * Popup announcing that an event is now unlocked, showing its icon and name. Given a target node,
 * the icon flies from that node on show and back to it on hide, with the target hidden meanwhile.
 * Without a target, or if the target or its parent is disposed, the base Normal animations run.
 */
using UnityEngine;

using EducationUI;
using CommonUI;
using FairyGUI;


public class EventUnlockWindow : PopupWindow<EventUnlockMainNode> {
	public const string WindowResourceName = "EventUnlockMainNode";

	private EventData _eventData;

	private GObject _targetNode;

	public EventUnlockWindow(EventData eventData, GObject targetNode = null) {
		PackageName = "CommonUI";
		ResourceName = WindowResourceName;

		_eventData = eventData;
		_targetNode = targetNode;

		if (_targetNode != null) {
			windowAniType = WindowAniType.Small;
		} else {
			windowAniType = WindowAniType.Normal;
		}

	}

	public override void Dispose() {
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();

		int foodId = _eventData.conditionConfig.FoodId;
		_mainNode.iconNode.icon = _eventData.uiData.objectConfig.FullUrl;
		_mainNode.iconNode.text = _eventData.uiData.name;
		// The localized format receives the event name as its only argument.
		_mainNode.mainNode.unlockLabel.text = string.Format(Common.LocalizedStringForKey("{0} unlock"), _eventData.uiData.name);
	}

	protected override void SmallShowAnimation(DG.Tweening.TweenCallback callback) {
		if (_targetNode == null || _targetNode.isDisposed || _targetNode.parent == null || _targetNode.parent.isDisposed) {
			base.SmallShowAnimation(callback);
			return;
		}


		GRoot.inst.modalLayer.alpha = 0;

		_targetNode.visible = false;

		GObject tmpNode = _targetNode;
		// Target position in window space, shifted from the top-left corner to the pivot point
		// when pivotAsAnchor is false.
		Vector2 position = tmpNode.parent.TransformPoint(tmpNode.xy, _mainNode);
		if (tmpNode.pivotAsAnchor == false) {
			position += new Vector2(tmpNode.width * tmpNode.pivotX, tmpNode.height * tmpNode.pivotY);
		}

		Vector2 oldPosition = _mainNode.iconNode.xy;
		// The icon jumps onto the target, then tweens back to its layout spot over 7/30 s.
		// Meanwhile the modal layer fades in after a 5/30 s delay.
		_mainNode.iconNode.xy = position;
		float duration = 7f / 30f;
		GTweener tweener = _mainNode.iconNode.TweenMove(oldPosition, duration).SetEase(EaseType.SineInOut);
		tweener.OnUpdate(delegate(GTweener tweener2) {
			InvalidateBatchingState();
		});
		GRoot.inst.modalLayer.TweenFade(this.BackgroundAlpha, 4f / 30f).SetDelay(5f / 30f).SetEase(EaseType.SineInOut);

		// The callback fires only after showInAni completes.
		_mainNode.showInAni.Play(delegate {
			callback();
		});
	}

	protected override void SmallDoHideAnimation() {
		if (_targetNode == null || _targetNode.isDisposed || _targetNode.parent == null || _targetNode.parent.isDisposed) {
			base.SmallDoHideAnimation();
			return;
		}

		GRoot.inst.modalLayer.alpha = 0;
		_mainNode.touchable = false;
		_mainNode.mainNode.visible = false;
		_mainNode.closeButton.visible = false;

		GObject tmpNode = _targetNode;

		// Ratio of target width to icon width; for example, 80 / 160 gives 0.5, so the icon
		// shrinks to the target's size as it moves.
		float s = tmpNode.actualWidth / _mainNode.iconNode.actualWidth;

		Vector2 position = tmpNode.parent.TransformPoint(tmpNode.xy, _mainNode);
		if (tmpNode.pivotAsAnchor == false) {
			position += new Vector2(tmpNode.width * tmpNode.pivotX, tmpNode.height * tmpNode.pivotY);
		}



		float duration = 7f / 30f;
		_mainNode.iconNode.TweenScale(new Vector2(s, s), duration).SetEase(EaseType.SineInOut);
		// The target is shown again before the window closes and disposes itself.
		_mainNode.iconNode.TweenMove(position, duration).SetEase(EaseType.SineInOut).OnComplete(delegate(GTweener tweener) {
			_targetNode.visible = true;

			CloseAndDispose();
		});
	}

}
