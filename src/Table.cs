/*
 * Drives the table: it places the Spine effects on the end node and pools gold effects and
 * floating gold labels. It cycles five food icons for finished foods and answers geometry
 * questions for dragging and circling. The circle path is the rectangle between ltNode and rbNode.
 * _midy, their vertical midpoint, is computed only in createExtraParts, so checkRewardArea and
 * checkStartArea depend on that having run.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using SimpleStateMachine;

public class Table : Unit
{
	public Vector2[] GoldLabelOffsets = new Vector2[] {
		new Vector2(42, -32),
		new Vector2(58, -57),
		new Vector2(49, -42),
		new Vector2(66, -21),
	};
	private SkeletonAnimation _tablewaveSa;
	/// <summary>
	/// Three person effects. startPersonAnimation uses whichever one is hidden and does nothing
	/// when all are visible.
	/// </summary>
	private SkeletonAnimation[] _tablePersonSas;
	private int _tablePersonIndex;
	private ExtendList<SkeletonAnimation> _goldSas;
	private ExtendList<GTextField> _goldTexts;
	private GLoader[] _foodNodes;
	private int _foodNodeIndex;
	/// <summary>
	/// Played in order by runGetGoldAnimation: "ui2" first, then "ui1".
	/// </summary>
	public string[] tableWaveAnimations = new string[] {"ui2", "ui1"};
	protected override void prepareCreate()
	{
		base.prepareCreate();

		_tablePersonSas = new SkeletonAnimation[3];
	}

	protected override void createNode()
	{
		base.createNode();

		node = (GComponent)mainNode.GetChild("tableNode");

		EducationUI.TableNode n = (EducationUI.TableNode)node;
		var tablewaveSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_406", 2f);
		n.endNode.AddChild(tablewaveSa.graph);
		var ltpos = n.endNode.endIcon.xy;
		var size = n.endNode.endIcon.size;
		// Centers the effect on endIcon: top-left xy plus half the size.
		var showDefaultPos = new Vector2(ltpos.x + size.x * 0.5f, ltpos.y + size.y * 0.5f);
		tablewaveSa.graph.xy = showDefaultPos;
		_tablewaveSa = tablewaveSa;
		_tablewaveSa.setAnimation("ui1", false, 0);

		for(int i = 0; i < _tablePersonSas.Length; i ++)
		{			
			var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_412", 2f);
			n.endNode.AddChild(sa.graph);
			var ltpos1 = n.endNode.tableIcon.xy;
			var size1 = n.endNode.tableIcon.size;
			var showDefaultPos1 = new Vector2(ltpos1.x + size1.x * 0.5f, ltpos1.y + size1.y * 0.5f);
			sa.graph.xy = showDefaultPos1;
			sa.graph.visible = false;
			
			_tablePersonSas[i] = sa;
		}


		n.startNode.kitchenTableNode.potPrepare();
	}

	protected override void createExtraParts()
	{
		base.createExtraParts();

		startCheck();

		startAnimation();
	}

	protected override void deleteExtraParts()
	{
		base.deleteExtraParts();
	}

	protected override void deleteNode()
	{
		foreach(var sa in _tablePersonSas)
		{
			sa.graph.stopAllActions(false);
		}
		base.deleteNode();
	}

	private void startAnimation()
	{
		_goldSas = new ExtendList<SkeletonAnimation>();
		_goldTexts = new ExtendList<GTextField>();

		_foodNodes = new GLoader[5];
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		for(int i = 0; i < _foodNodes.Length; i ++)
		{
			_foodNodes[i] = n.endNode.GetChild("foodIcon" + (i + 1)).asLoader;
		}
		_foodNodeIndex = 0;
	}

	public void runGetGoldAnimation(double count)
	{
		_tablewaveSa.runSeriesAnimation(tableWaveAnimations);

		EducationUI.TableNode n = (EducationUI.TableNode)node;

		SkeletonAnimation sa = null;
		// The gold effects and labels are pools. An item is reused once its graph or label is
		// invisible again, and a new one is created and added only when none is free.
		foreach(var item in _goldSas.ToArray)
		{
			if(item.graph.visible)
			{
				continue;
			}
			sa = item;
			break;
		}
		if(sa == null)
		{
			sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_405", 2f);
			n.AddChild(sa.graph);
			_goldSas.Add(sa);
		}
		
		sa.graph.visible = true;
		var ltp = n.endNode.xy;
		var goldDefaultPos = new Vector2(ltp.x + n.endNode.size.x * 0.5f, ltp.y + n.endNode.size.y * 0.5f);
		sa.graph.xy = goldDefaultPos;
		sa.runHideActionByAnimation("ui1");

		GTextField textLabel = null;
		foreach(var item in _goldTexts.ToArray)
		{
			if(item.visible) 
			{
				continue;
			}
			textLabel = item;
			break;
		}

		if(textLabel == null) 
		{
			textLabel = UIObjectFactory.NewObject(ObjectType.Text).asTextField;
			n.AddChild(textLabel);
			textLabel.color = Color.white;
			textLabel.textFormat.size = 80;
			textLabel.pivotAsAnchor = true;
			textLabel.SetPivot(0.5f, 0.5f);

			_goldTexts.Add(textLabel);
		}
		textLabel.alpha = 1;
		textLabel.visible = true;
		// The amount is formatted by ObjectConvert.toMPString and inserted into
		// EducationNode.GoldShowString.
		textLabel.text = string.Format(EducationUI.EducationNode.GoldShowString, ObjectConvert.toMPString(count));

		var ltpos = n.endNode.xy;
		var posmove = new Vector2(ltpos.x + n.endNode.size.x * 0.2f, ltpos.y + n.endNode.size.y * 0.05f);
		// One of the four GoldLabelOffsets is chosen at random as the label's drift. The label
		// starts at 20% across and 5% down the end node.
		var textOffset = GoldLabelOffsets[IntConvert.toCCRandomIndex(GoldLabelOffsets.Length)];
		textLabel.xy = posmove;
		textLabel.TweenMove(posmove + textOffset, 1.1f).SetEase(EaseType.QuintOut);
		var seq = textLabel.CreateSequence();
		seq.AppendInterval(0.7f);
		// Fades after 0.7 s, so it overlaps the last 0.4 s of the 1.1 s move. Hiding the label on
		// completion is what returns it to the pool.
		seq.Append(textLabel.DoTweenFade(0f, 0.4f)).OnComplete(() => {
			if(textLabel.parent != null) 
			{
				textLabel.visible = false;
			}
		});
	
		startPersonAnimation();
	}

	private void startPersonAnimation()
	{
		SkeletonAnimation sa = null;
		foreach(var item in _tablePersonSas)
		{
			if(item.graph.visible)
			{
				continue;
			}
			sa = item;
			break;
		}

		if(sa == null)
		{
			return;
		}

		sa.graph.visible = true;
		// Alternates "ui1" and "ui2": index 0 plays ui1, index 1 plays ui2, and so on.
		sa.runHideActionByAnimation("ui" + ((_tablePersonIndex % 2) + 1));
		_tablePersonIndex ++;
	}

	public void runFoodAnimation(string url)
	{
		// Round-robin over the five icons: the sixth call (index 5) reuses icon 0. stopAllActions
		// cancels that icon's pending fade before it restarts.
		var loader = _foodNodes[_foodNodeIndex % _foodNodes.Length];
		loader.stopAllActions(false);
		loader.url = url;
		loader.alpha = 1;
		var seq = loader.CreateSequence();
		seq.AppendInterval(2.0f);
		seq.Append(loader.DoTweenFade(0, 1));
		_foodNodeIndex ++;
	}

	private float _midy;
	private void startCheck()
	{
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		var ltpos = n.ltNode.y;
		var rbpos = n.rbNode.y;
		_midy = (rbpos + ltpos) * 0.5f;
	}

	public bool checkStartCricleArea(Vector2 pos, GComponent parentNode)
	{
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		// pos is given in parentNode's coordinates and converted into the table node's space
		// before the hit test.
		return n.checkCircleGraph.getArea().Contains(parentNode.TransformPoint(pos, node));
	}

	public bool checkRewardArea(Vector2 pos, int dir)
	{
		// Reward is only possible on the right side, below the midline.
		if(dir != TableCircle.Right)
		{
			return false;
		}
		return pos.y > _midy;
	}

	public bool checkStartArea(Vector2 pos, int dir)
	{
		// Start is only possible on the left side, above the midline.
		if(dir != TableCircle.Left)
		{
			return false;
		}
		return pos.y < _midy;
	}

	public bool checkTrashArea(Vector2 pos, GComponent parentNode)
	{
		var tn = mainNode.trashBtn;
		// Converts pos into the trash button's parent space, the space its area is tested in.
		return tn.getArea().Contains(parentNode.TransformPoint(pos, tn.parent));
	}

	public GComponent boardNode {
		get {
			return ((EducationUI.TableNode)node).cuttingBoardNode;
		}
	}

	public Vector2 getStartCirclePosition() {
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		float lx = n.ltNode.x;
		float ly = n.ltNode.y;
		float rx = n.rbNode.x;
		float ry = n.rbNode.y;
		// The x is the left edge. The y sits at the vertical middle of the left side, plus an
		// offset from FloatConvert.toCCRandomMINUS11(0.1f) applied to that fraction.
		return new Vector2(lx, ly + (ry - ly) * (0.5f + FloatConvert.toCCRandomMINUS11(0.1f)));
	}

	public float getCircleLength() {
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		float lx = n.ltNode.x;
		float ly = n.ltNode.y;
		float rx = n.rbNode.x;
		float ry = n.rbNode.y;
		// Perimeter of the rectangle. For example, lt (0,0) and rb (100,50) give 2 × (100 + 50) =
		// 300.
		return 2*((rx - lx) + (ry - ly));
	}

	// Moves pos the distance along the circle, turning at the corners: up the left side, right along the top,
	// down the right side and back along the bottom (TableCircle's directions in turn).
	public void getNextCirclePosition(ref Vector2 pos, ref int direction, float distance) {
		EducationUI.TableNode n = (EducationUI.TableNode)node;
		Vector2 lt = n.ltNode.xy;
		Vector2 rb = n.rbNode.xy;
		Vector2[] corners = { lt, new Vector2(rb.x, lt.y), rb, new Vector2(lt.x, rb.y) };
		float length = getCircleLength();
		// Whole laps are dropped: with a 300 perimeter, moving 350 acts like moving 50. A zero
		// perimeter means no movement.
		distance = length > 0 ? distance % length : 0;
		while(distance > 0) {
			// corners[direction] is the corner this side runs toward. Reaching it exactly
			// (distance equal to rest) snaps there and turns to the next side.
			float rest = Vector2.Distance(pos, corners[direction]);
			if(distance < rest) {
				pos += TableCircle.getSpeedRate(direction) * distance;
				return;
			}
			pos = corners[direction];
			distance -= rest;
			direction = (direction + 1) % 4;
		}
	}
}
