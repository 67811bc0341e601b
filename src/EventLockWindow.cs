/*
 * Popup for a locked event. It shows the dish whose collection unlocks the event and a list of
 * chef icons taken from getEventChefDatas.
 */
using System.Collections.Generic;

using UnityEngine;

using EducationUI;
using CommonUI;
using FairyGUI;


public class EventLockWindow : PopupWindow<EventLockMainNode> {
	private EventData _eventData;

	private List<ChefData> _chefDatas;

	public EventLockWindow(EventData eventData) {
		PackageName = "CommonUI";
		ResourceName = "EventLockMainNode";

		_eventData = eventData;
	}


	public override void Dispose() {
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();

		int foodId = _eventData.conditionConfig.FoodId;
		FoodUIData foodUIData = EducationNode.Instance.mainData.getFoodUIData(foodId);
		_mainNode.mainNode.foodNode.icon.url = foodUIData.objectConfig.FullUrl;
		_mainNode.mainNode.foodNode.levelLabel.text = foodUIData.idString;

		// Fetched once here. itemRenderer indexes this list, so numItems must follow its Count.
		_chefDatas = EducationNode.Instance.mainData.getEventChefDatas(3);

		_mainNode.mainNode.list.itemRenderer = itemRenderer;
		_mainNode.mainNode.list.numItems = _chefDatas.Count;
	}

	private void itemRenderer(int index, GObject obj) {
		ChefData data = _chefDatas[index];
		// Each cell's icon comes from the chef's UI data, looked up by the chef's id.
		ChefUIData uidata = EducationNode.Instance.mainData.getChefUIDataById(data.id);

		EventLockChefCellNode node = obj as EventLockChefCellNode;

		node.icon.url = uidata.objectConfig.FullUrl;
	}


}
