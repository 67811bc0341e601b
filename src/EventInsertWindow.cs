/*
 * Popup announcing an event's collection rewards, with a reward list, a chef icon and a
 * description naming the event. Rendering chef cells records the highest chef id seen. Closing
 * hands that id to PopupManager with the ShowChefNode option and reloads the main scene.
 */
using System;

using System.Linq;

using UnityEngine;

using EducationUI;
using CommonUI;
using FairyGUI;


public class EventInsertWindow : PopupWindow<EventInsertMainNode> {
	private EventData _eventData;

	/// <summary>
	/// Highest chef id among rendered chef rewards. It starts at 0.
	/// </summary>
	private int _maxChefId;

	public EventInsertWindow(EventData eventData) {
		PackageName = "CommonUI";
		ResourceName = "EventInsertMainNode";

		_eventData = eventData;
	}

	public override void Dispose() {
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();

		_mainNode.mainNode.list.itemRenderer = itemRender;
		_mainNode.mainNode.list.itemProvider = itemProvider;
		_mainNode.mainNode.list.numItems = _eventData.rewards.Count;

		// Uses _maxChefId as it stands once numItems has been assigned.
		ChefUIData data = EducationNode.Instance.mainData.getChefUIDataById(_maxChefId);
		_mainNode.mainNode.icon.url = data.objectConfig.FullShowUrl;

		_mainNode.mainNode.descLabel.text = string.Format(Common.LocalizedStringForKey("event collect {0} reward"), _eventData.uiData.name);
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
		} else if (key == "resourceGold") { // 金貨
			node = (EventRewardCellNode) obj;
			node.iconStatus.selectedPage = "gold";
			node.countLabel.text = string.Format(Common.LocalizedStringForKey("+ {0}"), ObjectConvert.toMPString(reward.Count));
		} else if (key.StartsWith("chef")) {
			var chefNode = (EventChefCellNode) obj;
			int chefId = (int) reward.Count;
			ChefUIData data = EducationNode.Instance.mainData.getChefUIDataById(chefId);
			// Keeps the largest id; for example, chef rewards 4 then 9 leave 9.
			_maxChefId = Mathf.Max(_maxChefId, chefId);
			chefNode.icon.url = data.objectConfig.FullShowUrl;
		}
	}

	public override void CloseBtnEvent() {
		// The base close runs first. The chef id, the popup option and the scene reload follow.
		base.CloseBtnEvent();
		SingletonData<PopupManager>.Instance.NewGetChefId = _maxChefId;
		SingletonData<PopupManager>.Instance.AddPopupOption (PopupNodeOption.ShowChefNode);
		SingletonData<PopupManager>.Instance.ReloadEducationScene("main");
	}
}
