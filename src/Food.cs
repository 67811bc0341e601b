/*
 * Models one food item on the cutting board: it is placed on a plate when created, and dragging it
 * decides what happens to it. The node comes from mainNode's food-node pool and goes back to it on
 * deletion. The plate holding the food is found by a lookup through unitMgr.plates each time it is
 * needed. Setting foodStatus to 3 or 2 switches the food between circling (locked, half
 * transparent) and staying (draggable). The drag handlers highlight foods with the same id, show a
 * ghost copy at the start point, and on drop let handlerDrag choose circle, trash, move, compound,
 * exchange or roll back before mainData.saveFood runs.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using SimpleStateMachine;
using Spine.Unity;

public class Food : Unit
{
	public FoodData foodData { get; private set; }
	/// <summary>
	/// Write-only. It toggles the tips graphic on this food's node, and repeated equal values are
	/// ignored. onDragStart and onDragEnd use it to mark foods with the same id as the one being
	/// dragged.
	/// </summary>
	public bool showTips { 
		set {
			if(_showTips == value) {
				return;
			} 
			_showTips = value;
			var n = (EducationUI.FoodNode)node;
			n.tipsGraph.visible = _showTips;
		} 
	}
	/// <summary>
	/// Half-transparent copy left at the food's starting position while it is dragged. It is taken
	/// from and returned to the same pool as node.
	/// </summary>
	private EducationUI.FoodNode _dragNode = null;
	private bool _showTips = false;
	/// <summary>
	/// When true, the plate is found by matching plateData.foodInstanceId to this food's
	/// instanceId. Otherwise the plate is taken from the "plate" config entry.
	/// </summary>
	public bool byData { get; private set; }

	protected override void prepareCreate()
	{
		base.prepareCreate();
		foodData = (FoodData)_config["data"];
		byData = _config.boolValue("byData", false);
	}

	protected override void createNode()
	{
		base.createNode();

		var table = (Table)unitMgr.table;
		// Pooled nodes keep whatever state they had when they were returned, such as the 0.5
		// loader alpha set while circling, so the lines below reset visibility and alpha.
		node = mainNode.popFoodNode(mainData.getFoodUIData(foodData.id));
		table.boardNode.AddChild(node);

		EducationUI.FoodNode n = (EducationUI.FoodNode)node;
		n.levelNode.visible = true;
		n.iningFoodNode.visible = false;
		n.loader.alpha = 1;
		n.alpha = 1;

		if(byData)
		{
			foreach(var item in unitMgr.plates)
			{
				// A foodInstanceId of 0 marks an empty plate (Plate.setFood(null) writes 0), so
				// those plates can never match.
				if(item.plateData.foodInstanceId == 0)
				{
					continue;
				}

				if(item.plateData.foodInstanceId == foodData.instanceId)
				{
					item.setFood(this);
					break;
				}
			}
		}
		else
		{
			object obj = null;
			if(_config.TryGetValue("plate", out obj))
			{
				((Plate)obj).setFood(this);
			}
		}
	}

	protected override void createExtraParts()
	{
		base.createExtraParts();

		registerTouch();

		triggerSkillInterval("LocusSkill", "Locus", false, null, true);

		// The compound activation skill is used only for foods created from config rather than
		// from saved data, and only when foodData.source is 1.
		var skillId = !byData && foodData.source == 1 ? "CompoundActivateSkill" : "CommonActivateSkill";
		triggerSkillInterval(skillId, "Activate", false, null, true);
	}

	protected override void deleteExtraParts()
	{
		removeRegisterTouch();

		foodData = null;
		
		base.deleteExtraParts();
	}

	protected override void deleteNode()
	{
		// The ghost drag node is returned to the pool first, so a food deleted mid-drag does not
		// leave its copy on the board.
		deleteDragNode();

		node.parent.RemoveChild(node);
		mainNode.pushFoodNode((EducationUI.FoodNode)node);
		node = null;

		base.deleteNode();
	}

	public override void update (float dt)
	{
		base.update (dt);
	}

	/// <summary>
	/// Linear search each call; returns null when no plate currently references this food.
	/// </summary>
	public Plate plate 
	{ 
		get 
		{
			foreach(var item in unitMgr.plates) 
			{
				if(item.food == this) 
				{
					return item;
				}
			}
			return null;
		}
	}

	private int _foodStatus;
	public int foodStatus
	{
		get { return _foodStatus; }
		// There is no equality guard: assigning 3 or 2 always runs the matching action. The action
		// itself checks prevStatus so one-time transitions happen only on a real change, but the
		// drag node is always cleared and the position snapped. Other values are only stored, also
		// into foodData.status.
		set 
		{
			var prevStatus = _foodStatus;
			_foodStatus = value;
			foodData.status = _foodStatus;
			if(_foodStatus == 3)
			{
				runCircleAction(prevStatus);
			} 
			else if(_foodStatus == 2) 
			{
				runStayAction(prevStatus);
			}
		}
	}

	private void runCircleAction(int prevStatus)
	{
		if(prevStatus != 3)
		{
			// Entering the circle disables dragging. onDragStart also rejects any status other
			// than 2.
			node.draggable = false;
			var n = (EducationUI.FoodNode)node;
			n.loader.alpha = 0.5f;
			
			mainNode.updateOutputUI();

			skillManager.startCircle();

			n.status.selectedPage = "food";
		}
		// Runs even when the status did not change, so a drop always removes the ghost and snaps
		// the node back onto its plate.
		deleteDragNode();
		updatePosition();
	}

	private void runStayAction(int prevStatus)
	{
		if(prevStatus != 2)
		{
			node.draggable = true;
			var n = (EducationUI.FoodNode)node;
			n.loader.alpha = 1;
			
			skillManager.stopCircle();
			mainNode.updateOutputUI();

			n.status.selectedPage = "level";
		}
		deleteDragNode();
		updatePosition();
	}

	public void updatePosition()
	{
		// With no plate the node stays where it was dropped. Only the skill manager's position is
		// refreshed.
		var p = plate;

		if(p != null)
		{
			node.xy = p.node.xy;
		}

		skillManager.updatePosition();
	}

	private void registerTouch()
	{
		node.onDragStart.Add(onDragStart);
		node.onDragMove.Add(onDragMove);
		node.onDragEnd.Add(onDragEnd);

		node.onTouchBegin.Add(onTouchBegin);
		node.onTouchMove.Add(onTouchMove);
		node.onTouchEnd.Add(onTouchEnd);
		node.onClick.Add(onClick);
	}

	/// <summary>
	/// Must remove the same handlers registerTouch added, before node goes back to the pool, or the
	/// next food using the pooled node would also call into this one.
	/// </summary>
	private void removeRegisterTouch()
	{
		node.onDragStart.Remove(onDragStart);
		node.onDragMove.Remove(onDragMove);
		node.onDragEnd.Remove(onDragEnd);
		node.onTouchBegin.Remove(onTouchBegin);
		node.onTouchMove.Remove(onTouchMove);
		node.onTouchEnd.Remove(onTouchEnd);

		node.onClick.Remove(onClick);
	}

	private void onDragStart(EventContext eventContext)
	{
		// Only staying foods (status 2) react to dragging. Circling foods are also made
		// non-draggable.
		if(_foodStatus != 2)
		{
			return;
		}

		foreach(var item in unitMgr.foods)
		{
			if(item == this)
			{
				continue;
			}

			// Foods with status 1 are not tipped here and are also skipped as drop targets in
			// handlerDrag.
			if(item.foodStatus == 1)
			{
				continue;
			}
			
			if(item.foodData.id == foodData.id)
			{
				item.showTips = true;
			}
		}

		createDragNode();

		// The dragged node is moved to graphics layer "21" for the drag, and onDragEnd restores
		// NGraphics.sortingLayer.
		Common.ChangeGraphicsLayer(node.displayObject, "21");

		mainNode.startTrashAnimation();

		EducationUI.TableNode tableNode = (EducationUI.TableNode)unitMgr.table.node;
		tableNode.startNode.kitchenTableNode.potCookPrepare();

		GuideDataHandler.PostNotification("FoodStartDragNotification", null, null);
	}
	
	private void onDragMove(EventContext eventContext)
	{
		if(_foodStatus != 2)
		{
			return;
		}
	}

	private void onDragEnd(EventContext eventContext)
	{
		if(_foodStatus != 2)
		{
			return;
		}

		// Unlike onDragStart, this clears tips on every other food with the same id, including
		// those with status 1.
		foreach(var item in unitMgr.foods)
		{
			if(item == this)
			{
				continue;
			}
			
			if(item.foodData.id == foodData.id)
			{
				item.showTips = false;
			}
		}

		var status = handlerDrag();

		Common.ChangeGraphicsLayer(node.displayObject, NGraphics.sortingLayer);

		mainNode.stopTrashAnimation();
		EducationUI.TableNode tableNode = (EducationUI.TableNode)unitMgr.table.node;

		// Circle is returned for any drop in the circle area, including when the circle count
		// check fails and the food stays.
		if(status == FoodTouchOverStatus.Circle)
		{
			tableNode.startNode.kitchenTableNode.potCook();
		}
		else
		{
			tableNode.startNode.kitchenTableNode.potCookOver();
		}

		mainData.saveFood();

		GuideDataHandler.PostNotification("FoodStopDragNotification", null, null);
	}

	private void onTouchBegin(EventContext eventContext)
	{
		
	}
	
	private void onTouchMove(EventContext eventContext)
	{
		
	}

	private void onTouchEnd(EventContext eventContext)
	{
		
	}

	private void onClick(EventContext eventContext)
	{
		skillManager.onClick();
	}

	private void createDragNode()
	{
		if(_dragNode != null)
		{
			return;
		}
		_dragNode = mainNode.popFoodNode(mainData.getFoodUIData(foodData.id));
		node.parent.AddChild(_dragNode);
		_dragNode.xy = node.xy;
		_dragNode.alpha = 0.5f;
	}

	private void deleteDragNode()
	{
		if(_dragNode == null)
		{
			return;
		}
		_dragNode.alpha = 1;
		_dragNode.parent.RemoveChild(_dragNode);
		mainNode.pushFoodNode(_dragNode);
		_dragNode = null;
	}

	/// <summary>
	/// Called on drop, with node.xy still at the drop point. It checks the circle area first, then
	/// the trash, then the other plates. Every path that keeps the food sets foodStatus, and the
	/// stay action then snaps the node to whichever plate holds it afterward, which is how a roll
	/// back returns it.
	/// </summary>
	private FoodTouchOverStatus handlerDrag()
	{
		Table table = (Table)unitMgr.table;
		if(table.checkStartCricleArea(node.xy, node.parent))
		{
			if(mainData.checkFoodCircleCount())
			{
				foodStatus = 3;
				GuideDataHandler.PostNotification("FoodStartCircleNotification", null, null);
			} 
			else 
			{
				foodStatus = 2;

				EducationUI.EducationNode.Instance.ShowNoticeInformationNode(ServerErrorCode.LACK_OF_WAITER);
			}
			return FoodTouchOverStatus.Circle;
		}

		Plate p = plate;

		// Dropping in the trash removes the food from unitMgr and empties its plate.
		if(table.checkTrashArea(node.xy, node.parent))
		{
			unitMgr.removeFood(this);
			p.setFood(null);
			return FoodTouchOverStatus.Trash;
		}
		
		Plate resPate = null;
		// Candidate targets exclude the source plate, locked plates, plates holding a gourmet, and
		// plates holding a status-1 food. The first remaining plate whose area contains the drop
		// point wins.
		foreach(var item in unitMgr.plates)
		{
			if(item == p)
			{
				continue;
			}

			if(item.plateStatus == PlateStatus.Lock)
			{
				continue;
			}

			if(item.fillType == PlateFillType.Gourmet)
			{
				continue;
			}

			if(item.fillType == PlateFillType.Food && item.food.foodStatus == 1) {
				continue;
			}

			if(item.checkContainsFood(node.xy))
			{
				resPate = item;
				break;
			}
		}

		if(resPate == null) 
		{
			foodStatus = 2;
			return FoodTouchOverStatus.RollBack;
		} 

		if(resPate.food == null)
		{
			// While a guide is running the plates are not reassigned. foodStatus = 2 then snaps
			// the food back to its original plate.
			if(!DataHandler<GuideDataHandler>.Instance.IsGuiding)
			{
				p.setFood(null);
				resPate.setFood(this);
			}

			foodStatus = 2;
			return FoodTouchOverStatus.Move;
		} else if(resPate.food.foodData.id == foodData.id && foodData.id < mainData.maxId) {
			var fid = foodData.id + 1;
			unitMgr.removeFood(this);
			p.setFood(null);
			unitMgr.removeFood(resPate.food);
			resPate.setFood(null);
			unitMgr.createFoodById(fid, 1, resPate);
			mainNode.updateBuyButtonUI();
			return FoodTouchOverStatus.Compound;
		} else if(resPate.food.foodStatus == 2) {
			p.setFood(resPate.food);
			resPate.setFood(this);
			p.food.foodStatus = 2;
			foodStatus = 2;
			return FoodTouchOverStatus.Exchange;
		} else {
			foodStatus = 2;
			return FoodTouchOverStatus.RollBack;
		}
	}
}
