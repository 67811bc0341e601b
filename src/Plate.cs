/*
 * Represents one board slot that can hold a food or a gourmet, plus a lock state. Its node is an
 * existing child of the table's board, found as "plateNode" followed by the data id. setFood and
 * setGourmet keep plateData.foodInstanceId and fillType in step with what the plate holds, and
 * snap the held unit's node to the plate's position. plateStatus mirrors into plateData and
 * switches the lock page.
 */
using UnityEngine;
using FairyGUI;
using SimpleStateMachine;

public class Plate : Unit
{
	public PlateData plateData { get; private set; }
	public Food food { get; private set; }
	public Gourmet gourmet { get; private set; }
	public PlateFillType fillType { get; private set; }

	protected override void prepareCreate()
	{
		base.prepareCreate();
		plateData = (PlateData)_config["data"];
	}

	protected override void createNode()
	{
		base.createNode();

		var table = (Table)unitMgr.table;
		// The node belongs to the board layout, not to this unit, so no matching removal is done
		// here.
		node = (GComponent)table.boardNode.GetChild("plateNode" + plateData.id);
	}

	protected override void createExtraParts()
	{
		base.createExtraParts();

		// Because _plateStatus starts at 0 and the setter ignores equal values, saved data with
		// status 0 triggers neither lock nor unlock action.
		plateStatus = plateData.status;
	}

	protected override void deleteExtraParts()
	{
		food = null;
		gourmet = null;
		plateData = null;
		
		base.deleteExtraParts();
	}

	public void setFood(Food f)
	{
		if(food == f)
		{
			return;
		}
		food = f;
		if(food == null)
		{
			// 0 is the empty marker that Food.createNode skips when restoring foods by data.
			plateData.foodInstanceId = 0;
			fillType = PlateFillType.None;
		}
		else
		{
			plateData.foodInstanceId = food.foodData.instanceId;
			food.node.xy = node.xy;
			fillType = PlateFillType.Food;
		}
	}

	public void setGourmet(Gourmet g)
	{
		if(gourmet == g)
		{
			return;
		}

		gourmet = g;
		if(gourmet == null)
		{
			// fillType is overwritten by each setFood and setGourmet call, so clearing either one
			// reports None regardless of the other.
			fillType = PlateFillType.None;
		}
		else
		{
			gourmet.node.xy = node.xy;
			fillType = PlateFillType.Gourmet;
		}
	}

	public bool checkContainsFood(Vector2 pos)
	{
		return node.getArea().Contains(pos);
	}

	private int _plateStatus;
	public int plateStatus
	{
		get { return _plateStatus; }
		set 
		{
			if(_plateStatus == value)
			{
				return;
			}
			
			_plateStatus = value;
			plateData.status = _plateStatus;
			if(_plateStatus == PlateStatus.Lock)
			{
				runLockAction();
			}
			else if(_plateStatus == PlateStatus.Unlock)
			{
				runUnlockAction();
			}
		}
	}

	private void runLockAction()
	{
		var n = (EducationUI.PlateNode)node;
		n.lockStatus.selectedPage = "lock";
	}

	private void runUnlockAction()
	{
		var n = (EducationUI.PlateNode)node;
		n.lockStatus.selectedPage = "unlock";
	}
}
