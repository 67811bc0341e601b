/*
 * Shows a gourmet on a plate, with a looping Spine effect on its back graph. It links itself to
 * the plate named in the "plate" config entry and unlinks when its node is deleted. Touching it
 * opens a GastronomeWindow built from its GourmetConfig and marks the unit with deleteLater.
 */
using UnityEngine;
using FairyGUI;
using SimpleStateMachine;
using Spine.Unity;

public class Gourmet : Unit
{
	private GourmetConfig _gourmetConfig;
	
	protected override void prepareCreate()
	{
		base.prepareCreate();
		_gourmetConfig = (GourmetConfig)_config["gourmetConfig"];
	}

	protected override void createNode()
	{
		base.createNode();

		var table = (Table)unitMgr.table;
		node = EducationUI.GourmetNode.CreateInstance();
		table.boardNode.AddChild(node);

		EducationUI.GourmetNode gourmetNode = (EducationUI.GourmetNode)node;
		var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_401", 2f, gourmetNode.backGraph, false);
		sa.runSeriesAnimation(new string[] {"ui5", "ui6"});

		
		// Setting the gourmet makes the plate report PlateFillType.Gourmet, which Food.handlerDrag
		// skips as a drop target.
		object obj = null;
		if(_config.TryGetValue("plate", out obj))
		{
			((Plate)obj).setGourmet(this);
		}

		node.onTouchBegin.Add(onTouchBegin);
	}

	protected override void deleteNode()
	{
		object obj = null;
		if(_config.TryGetValue("plate", out obj))
		{
			((Plate)obj).setGourmet(null);
		}
		node.removeFromParent(true);
		base.deleteNode();
	}

	private void onTouchBegin()
	{
		var win = new GastronomeWindow(_gourmetConfig, null, true);
		PopupManager.Instance.ShowWindow(win);

		// The unit removes itself after the window opens, so each gourmet can be touched once.
		deleteLater = true;
	}
}
