/*
 * World map window listing events and their cities. After init it skips the base show animation
 * and selects either the given newly unlocked event or the current one. It then pans the map to
 * that event, and by default the move ends by opening an EventAlertWindow for its city. It listens
 * for EventAlertWindow hiding to refresh list status, and unregisters in Dispose.
 */
using UnityEngine;

using EducationUI;
using EventUI;
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;


public class EventWindow : PopupWindow<WorldmapMainNode> {
	public const string WindowResourceName = "WorldmapMainNode";
	private BaseUISource _uiSource;

	private EventData[] _eventDatas;

	private EventData _newUnlockEventData;

	private bool _moveEventAni = false;
	private bool _autoShowPopup;

	public EventWindow(EventData newUnlockEventData = null, bool autoShowPopup = true, bool hadPopupAni = true) {
		_uiSource = new BaseUISource(true, new string[]{"EventUI", "WorldMapUI"});
		AddUISource(_uiSource);
		HadPopupAni = hadPopupAni;
		PackageName = "EventUI";
		ResourceName = WindowResourceName;

		_newUnlockEventData = newUnlockEventData;

		_autoShowPopup = autoShowPopup;
	}


	public override void Dispose() {
		_uiSource.RemovePackage();
		NotificationCenter.Default.RemoveRegister("PopupWindowWillHideNotification", this, null);
		base.Dispose();
	}
	/// <summary>
	/// Calls OnShown directly, so no base show animation runs.
	/// </summary>
	protected override void DoShowAnimation() {
		OnShown();
	}
	protected override void OnShown() {
		base.OnShown();
		if (_newUnlockEventData == null) {
			ShowFirstEvent();
		}

		_mainNode.listNode.SetSelectNode(_newUnlockEventData);

		MoveEventNode(_newUnlockEventData, _autoShowPopup);
	}

	private void ShowFirstEvent() {
		_newUnlockEventData = EducationNode.Instance.mainData.getCurrentShowEventData();
	}

	protected override void OnInit() {
		base.OnInit();

		_eventDatas = EducationNode.Instance.mainData.eventDataList;
		_mainNode.reloadView(_eventDatas, this);

		NotificationCenter.Default.Register("PopupWindowWillHideNotification", this, n => {
			string windowName = ObjectConvert.toString(n.UserInfo);
			if (windowName == EventAlertWindow.WindowName) {
				_mainNode.listNode.SetTypeStatusUpChange();
			}
		});

	}

	public void MoveEventNode(EventData data, bool autoShowPopup = true) {
		// Calls made while a move is running are dropped. The flag is cleared in the move's
		// completion callback.
		if (_moveEventAni) {
			return;
		}

		_moveEventAni = true;
		_mainNode.listNode.SetSelectNode(data);
		_mainNode.runEventMoveAction(data, () => {
			if (autoShowPopup) {
				CityPopupWindow(data);
			} else {
				_mainNode.listNode.SetTypeStatusUpChange();

				UpdateMapNodeEnableGesture();
			}

			_moveEventAni = false;
		});
	}

	private void CityPopupWindow(EventData data) {
		CityNode node = _mainNode.GetCityNode(data.id);
		EventAlertWindowType type = EventAlertWindowType.ShowGoBtn;
		// Events that are not locked open with the go button and showGet. Locked ones use
		// ShowLock.
		bool canEnter = true;
		if (data.status == EventStatus.Lock) {
			type = EventAlertWindowType.ShowLock;
			canEnter = false;
		}

		EventAlertWindow window = new EventAlertWindow(data, type, canEnter, node);
		SingletonData<PopupManager>.Instance.ShowWindow(window);
		// Map gestures are re-enabled once the alert leaves the stage.
		window.addRemovedFromStageEvent(new OnRemovedFromStageEvent(UpdateMapNodeEnableGesture));
	}

	private void UpdateMapNodeEnableGesture() {
		// The callback can fire after this window or its map is disposed, so each is checked
		// before use.
		if (_mainNode.isDisposed) {
			return;
		}
		if (_mainNode.cityMapNode.isDisposed || _mainNode.cityMapNode.mapNode.isDisposed) {
			return;
		}

		_mainNode.cityMapNode.mapNode.setEnableGesture(true);
	}
}
