/*
 * Popup describing one event: its city icon, name, dish goal, reward list and a button that
 * depends on status. When opened with a target node, the city icon flies out of that node on show
 * and back into it on hide, while the modal layer fades separately. If the target is disposed, the
 * base animations run instead. The type argument picks the button page and the event status picks
 * the button and city text. Only fully claimed events get a click handler, which posts a
 * notification and reloads the education scene for the event.
 */
using System;

using System.Linq;

using UnityEngine;

using EducationUI;
using EventUI;
using CommonUI;
using FairyGUI;



public class EventAlertWindow : PopupWindow<EventAlertMainNode> {
	public const string WindowName = "EventAlertMainNode";

	private EventData _eventData;

	private EventAlertWindowType _type;

	private bool _showGet;
	private GObject _targetNode;

	public EventAlertWindow(EventData eventData, EventAlertWindowType type = EventAlertWindowType.HideGoBtn, bool showGet = false, GObject targetNode = null) {
		PackageName = "CommonUI";
		ResourceName = WindowName;

		_type = type;
		_eventData = eventData;

		_showGet = showGet;
		_targetNode = targetNode;

		// A target node switches the window to the Small animation pair below. Without one, the
		// base Normal animation runs.
		if (_targetNode != null) {
			windowAniType = WindowAniType.Small;
		} else {
			windowAniType = WindowAniType.Normal;
		}

	}

	protected override void SmallShowAnimation(DG.Tweening.TweenCallback callback) {
		if (_targetNode == null || _targetNode.isDisposed || _targetNode.parent == null || _targetNode.parent.isDisposed) {
			base.SmallShowAnimation(callback);
			return;
		}


		GRoot.inst.modalLayer.alpha = 0;

		_targetNode.visible = false;

		GObject tmpNode = _targetNode;
		// Converts the target's position into this window's space. When pivotAsAnchor is false, xy
		// is the top-left corner, so adding size times pivot reaches the pivot point. For example,
		// width 100 with pivotX 0.5 adds 50.
		Vector2 position = tmpNode.parent.TransformPoint(tmpNode.xy, _mainNode);
		if (tmpNode.pivotAsAnchor == false) {
			position += new Vector2(tmpNode.width * tmpNode.pivotX, tmpNode.height * tmpNode.pivotY);
		}

		Vector2 oldPosition = _mainNode.cityIconNode.xy;
		// The icon starts over the target and tweens back to its layout position over 7/30 s. The
		// modal layer fades in over 4/30 s after a 5/30 s delay.
		_mainNode.cityIconNode.xy = position;
		float duration = 7f / 30f;
		GTweener tweener = _mainNode.cityIconNode.TweenMove(oldPosition, duration).SetEase(EaseType.SineInOut);
		// Batching state is invalidated on every tween step so the moving icon is redrawn where it
		// is.
		tweener.OnUpdate(delegate(GTweener tweener2) {
			InvalidateBatchingState();
		});
		GRoot.inst.modalLayer.TweenFade(this.BackgroundAlpha, 4f / 30f).SetDelay(5f / 30f).SetEase(EaseType.SineInOut);

		// The caller's callback runs only when showInAni finishes.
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
		// Input is blocked and the popup body hidden, so only the icon shows during the fly-back.
		_mainNode.touchable = false;
		_mainNode.mainNode.visible = false;
		_mainNode.closeButton.visible = false;
		CityNode cityNode = _targetNode as CityNode;

		GObject tmpNode = _targetNode;

		// Scale that makes the icon match the target's width; for example, 120 / 240 gives 0.5. A
		// CityNode is measured by its background width times its own scaleX.
		float s = tmpNode.actualWidth / _mainNode.cityIconNode.actualWidth;
		if (cityNode != null) {
			s = cityNode.scaleX * cityNode.bg.width / _mainNode.cityIconNode.actualWidth;
		}

		Vector2 position = tmpNode.parent.TransformPoint(tmpNode.xy, _mainNode);
		if (tmpNode.pivotAsAnchor == false) {
			position += new Vector2(tmpNode.width * tmpNode.pivotX, tmpNode.height * tmpNode.pivotY);
		}



		float duration = 7f / 30f;
		_mainNode.cityIconNode.TweenScale(new Vector2(s, s), duration).SetEase(EaseType.SineInOut);
		// On arrival the target is shown again, a city replays its showInAni, and the window
		// closes and disposes itself.
		_mainNode.cityIconNode.TweenMove(position, duration).SetEase(EaseType.SineInOut).OnComplete(delegate(GTweener tweener) {
			_targetNode.visible = true;
			if (cityNode != null) {
				cityNode.showInAni.Play();
			}

			CloseAndDispose();
		});
	}

	public override void Dispose() {
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();

		if (_type == EventAlertWindowType.HideGoBtn) {
			_mainNode.mainNode.okStatus.selectedPage = "NO";
		} else if (_type == EventAlertWindowType.ShowGoBtn) {
			_mainNode.mainNode.okStatus.selectedPage = "YES";
		} else if (_eventData.isComingSoon) {
			_mainNode.mainNode.okStatus.selectedPage = "comingsoon";
		} else {
			_mainNode.mainNode.okStatus.selectedPage = "unlock";

			int foodId = _eventData.conditionConfig.FoodId;
			FoodUIData foodUIData = EducationNode.Instance.mainData.getFoodUIData(foodId);
			_mainNode.mainNode.unlockNode.foodNode.icon.url = foodUIData.objectConfig.FullUrl;
			_mainNode.mainNode.unlockNode.foodNode.levelLabel.text = foodUIData.idString;
		}

		_mainNode.mainNode.rewardList.itemRenderer = itemRender;
		// The provider picks a cell template for each reward key, and itemRender casts to the
		// matching cell class. Keys that are neither resources nor chefs leave their cell
		// untouched.
		_mainNode.mainNode.rewardList.itemProvider = itemProvider;
		_mainNode.mainNode.rewardList.numItems = _eventData.rewards.Count;

		// Status Unlock means the event can be entered and all rewards are taken. Close means it
		// can be entered but rewards are still pending. Any other status shows the locked city.
		bool hadClaimAll = _eventData.status == EventStatus.Unlock;
		bool unlockCityOnly = _eventData.status == EventStatus.Close;

		string goText = "go";
		string cityText = "unlock";

		if (hadClaimAll) { // 入れる、報酬はすべて受け取った
			goText = "go";
			cityText = "unlock";
		} else if (unlockCityOnly) { // 入れる、報酬はまだ受け取っていない
			goText = "pass";
			cityText = "get";
		} else {
			cityText = "lock";
		}

		_mainNode.mainNode.okButton.status.selectedPage = goText;
		_mainNode.cityIconNode.status.selectedPage = cityText;
		_mainNode.cityIconNode.icon = _eventData.uiData.objectConfig.FullShowUrl;
		_mainNode.cityIconNode.text = _eventData.uiData.name;
		_mainNode.mainNode.titleLabel.text = _eventData.uiData.name;
		_mainNode.mainNode.descLabel.text = string.Format(Common.LocalizedStringForKey("Collect {0} dishes"), _eventData.uiData.targetFoodId);

		// With showGet, the description shows the completion progress string instead of the target
		// dish number.
		if (_showGet) {
			_mainNode.mainNode.descLabel.text = string.Format(Common.LocalizedStringForKey("Collect {0} dishes"), _eventData.uiData.completeProgressString);
		}

		if (hadClaimAll) {
			_mainNode.mainNode.okButton.onClick.Add(okButtonEvent);
		}
	}

	private string itemProvider(int index) {
		string key = _eventData.rewards[index].Key;

		if (key == "resourceGem" || key == "resourceGold") { // 宝石、金貨
			return "ui://qplaitbvozg7e";
		} else if (key.StartsWith("chef")) { // マスコット
			return "ui://qplaitbvozg7tahh";
		}
		return string.Empty;
	}

	private void itemRender(int index, GObject obj) {
		ObjectKeyCount reward = _eventData.rewards[index];
		EventRewardCellNode node;
		string key = reward.Key;

		if (key == "resourceGem") { // 宝石
			node = (EventRewardCellNode) obj;
			node.iconStatus.selectedPage = "gem";
			node.countLabel.text = string.Format(Common.LocalizedStringForKey("+ {0}"), ObjectConvert.toMPString(reward.Count));
		} else if (key == "resourceGold") {
			node = (EventRewardCellNode) obj;
			node.iconStatus.selectedPage = "gold";
			node.countLabel.text = string.Format(Common.LocalizedStringForKey("+ {0}"), ObjectConvert.toMPString(reward.Count));
		} else if (key.StartsWith("chef")) {
			EventChefCellNode chefNode = (EventChefCellNode) obj;
			// For chef rewards, Count holds the chef id, not an amount.
			int chefId = (int) reward.Count;
			ChefUIData data = EducationNode.Instance.mainData.getChefUIDataById(chefId);
			chefNode.icon.url = data.objectConfig.FullShowUrl;
		}
	}

	private void okButtonEvent() {
		GuideDataHandler.PostNotification("GoEventSceneNotification", null, null);
		SingletonData<PopupManager>.Instance.ReloadEducationScene(_eventData.config.Key);
	}
}
