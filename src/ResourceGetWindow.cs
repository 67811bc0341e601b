/*
 * Popup showing one reward in a single "+count" cell. The get button adds gems to the main data
 * only when the key is resourceGem, and closes the window for every key.
 */
using System;

using System.Linq;

using UnityEngine;

using EducationUI;
using CommonUI;
using FairyGUI;

public class ResourceGetWindow : PopupWindow<ResourceGetMainNode> {
	private ObjectKeyCount _objectKeyCount;

	public ResourceGetWindow(ObjectKeyCount objectKeyCount) {
		PackageName = "CommonUI";
		ResourceName = "ResourceGetMainNode";
		_objectKeyCount = objectKeyCount;
	}

	public override void Dispose() {
		base.Dispose();
	}

	protected override void OnInit() {
		base.OnInit();
		_mainNode.mainNode.getBtn.onClick.Add(getBtnEvent);
		_mainNode.mainNode.rewardList.itemRenderer = itemRenderer;
		_mainNode.mainNode.rewardList.numItems = 1;
	}

	private void getBtnEvent() {
		if (_objectKeyCount.Key == "resourceGem") {
			EducationNode.Instance.mainData.addGem(_objectKeyCount.Count);
		}

		CloseBtnEvent();
	}

	private void itemRenderer(int index, GObject obj) {
		RewardCellNode node = obj as RewardCellNode;
		// Count is appended as it is; for example, 50 shows "+50".
		node.countLabel.text = "+" + _objectKeyCount.Count;
	}
}
