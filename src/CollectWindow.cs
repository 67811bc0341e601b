/*
 * Shows a scrolling list of every event's dish collection, one cell per event, and on opening
 * scrolls so the dish with a claimable reward sits near the list's middle. The constructor sets a
 * flag on EducationNode that CloseBtnEvent clears again. On close, hasClaim decides whether the
 * gem animation and haptic play before the collect UI is refreshed.
 */
using UnityEngine;

using EducationUI;
using CollectUI;
using FairyGUI;

public class CollectWindow : PopupWindow<CollectMainNode> {
	private BaseUISource _uiSource;

	private EventData[] _eventDatas;
	/// <summary>
	/// Read only in CloseBtnEvent. This class never sets it, but each cell receives this window
	/// through reloadView.
	/// </summary>
	public bool hasClaim = false;


	/// <summary>
	/// Pixel heights used only by MovePosY to estimate scroll offsets. _rowCount is the number of
	/// dishes per row.
	/// </summary>
	private float _titleH = 170;
	private float _itemH = 246;
	private float _rowCount = 5;

	public CollectWindow() {
		_uiSource = new BaseUISource(true, new string[]{"CollectUI", "CollectEffectUI"});
		AddUISource(_uiSource);
		PackageName = "CollectUI";
		ResourceName = "CollectMainNode";

		windowAniType = WindowAniType.Normal;

		EducationNode.Instance.StopReloadResourceGemUI = true;
	}


	public override void Dispose() {
		_uiSource.RemovePackage();
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();
		_mainNode.mainNode.showType.selectedIndex = 0;
		_eventDatas = EducationNode.Instance.mainData.allEventDataList;

		_mainNode.mainNode.list.itemRenderer = itemRenderer;
		_mainNode.mainNode.list.numItems = _eventDatas.Length;

		_mainNode.mainNode.list.scrollItemToViewOnClick = false;
		MovePosY();
	}

	private void MovePosY() {
		EventData data = EducationNode.Instance.mainData.GetClaimFoodCollectRewardEventData();

		if (data == null) {
			_mainNode.mainNode.list.scrollPane.posY = 0;
			return;
		}

		int foodId = EducationNode.Instance.mainData.GetClaimFoodCollectRewardFoodId(data);

		if (foodId == 0) {
			_mainNode.mainNode.list.scrollPane.posY = 0;
			return;
		}

		// Starts with the target event's own title height. The loop then adds each earlier event's
		// title plus its rows, assuming ids ascend through _eventDatas. Example: earlier events
		// with MaxFoodId 12 and 5 give 170+(170+3*246)+(170+246)=1494. A foodId of 7 then adds
		// ceil(7/5)=2 rows, reaching 1986, and half the list height is subtracted to center it.
		float count = _titleH;

		for (int i = 0; i < _eventDatas.Length; i++) {
			EventData eventData = _eventDatas[i];

			if (eventData.id >= data.id) {
				break;
			}

			int r = Mathf.CeilToInt((float)(eventData.config.MaxFoodId) / _rowCount);

			count += _titleH + r * _itemH;
		}

		int row = Mathf.CeilToInt((float)foodId / (float)_rowCount);
		count += row * _itemH;
		count -= _mainNode.mainNode.list.height / 2f;
		_mainNode.mainNode.list.scrollPane.posY = count;
	}

	protected override void MiddleShowAnimationHook() {
		base.MiddleShowAnimationHook();

		_mainNode.mainNode.showAni.Play();
	}

	private void itemRenderer(int index, GObject obj) {
		CollectCommonNode node = obj as CollectCommonNode;
		node.reloadView(_eventDatas[index], this);
	}

	public override void CloseBtnEvent() {
		// Cleared before the base close so the flag set in the constructor does not outlive the
		// window.
		EducationNode.Instance.StopReloadResourceGemUI = false;
		// 収集したかどうか
		if (hasClaim) {
			EducationNode.Instance.runGemAnimation();
			TapticEngine.TriggerError();
		}
		EducationNode.Instance.updateCollectUI();
		base.CloseBtnEvent();
	}
}
