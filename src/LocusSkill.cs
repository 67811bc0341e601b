/*
 * Moves a food's circle node around the table loop while circling is on, and never finishes by
 * itself. Each update advances the node by speed × multipleSpeed × dt. Entering the reward area
 * while heading right turns the node into a plate and pays gold. Entering the start area while
 * heading left turns it back into food and resets the pot cook. A click on a food with foodStatus
 * 3 flies a copy back to the food, removes the circle node and later sets foodStatus to 2. Circle
 * nodes are taken from mainNode's pool and returned to it.
 */
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;
using EducationUI;
using UnityEngine;

public class LocusSkill : SkillInterval {

	FoodCircleNode _circleNode;

    public LocusSkill() {

    }

    public override void update(float dt) {
        base.update(dt);
        // With no node, circling is off: either before startCircle, or after stopCircle or a click
        // has removed it.
        if (_circleNode == null) {
            return;
        }

        Table table = (Table) unitMgr.table;
        Food food = (Food)unit;

        Vector2 circlePos = _circleNode.xy;
        int circleDirection = _circleNode.direction;
        
        // Position and direction are passed by ref so the table can update both; for example,
        // speed 100, multiplier 2 and dt 0.02 move the node 4 along the loop.
        table.getNextCirclePosition(ref circlePos, ref circleDirection, _circleNode.speed * mainData.multipleSpeed * dt);
        
        _circleNode.xy = circlePos;
        _circleNode.rotation = (float)TableCircle.getDirectRotation(circleDirection);
        _circleNode.direction = circleDirection;

        // Switching between Food and Plate means the reward pays once per pass, and the next
        // payout needs a pass through the start area first.
        if (_circleNode.nodeStatus == FoodCircleNodeStatus.Food && _circleNode.direction == TableCircle.Right) {
            if (table.checkRewardArea(circlePos, _circleNode.direction)) {
                _circleNode.nodeStatus = FoodCircleNodeStatus.Plate;
                double value = mainData.getFoodCirleOutput(food.foodData);
                mainData.addGold(value);
                table.runGetGoldAnimation(value);
                //播放食物动画
                table.runFoodAnimation(_circleNode.foodNode.url);

                GuideDataHandler.PostNotification("FoodGetCirleOutputNotification");


                GameSoundManager.playSFX(CommonDefine.FoodOutputSFX, 1);


            }
        }
        else if (_circleNode.nodeStatus == FoodCircleNodeStatus.Plate && _circleNode.direction == TableCircle.Left) {
            if (table.checkStartArea(circlePos, _circleNode.direction)) {
                _circleNode.nodeStatus = FoodCircleNodeStatus.Food;
                TableNode node = (TableNode) table.node;
                node.startNode.kitchenTableNode.potCookReset();

                
            }
        }

        // Turns on the speed-up display whenever the speed multiplier is above 1.
        _circleNode.speedup = mainData.multipleSpeed > 1;
    }

    public override void stop() {
        deleteCircleNode();
        
        base.stop();
    }

    public override bool isDone() {
        // The skill keeps running until stopped; only stop, stopCircle or a click remove the node.
        return false;
    }

    public override void startCircle() {
        base.startCircle();
        createCircleNode();
    }

    public override void stopCircle() {
        deleteCircleNode();

        base.stopCircle();
    }

	public override void onClick() {
		if (unit != null && _circleNode != null) {
			Food food = (Food)unit;

            // Only foodStatus 3 reacts to a click.
            if (food.foodStatus == 3) {

                // The circle node's position is converted into the food's parent space, so the
                // flying copy starts where the circle node was.
                Vector2 startPos = _circleNode.parent.TransformPoint (_circleNode.xy, food.node.parent);
                FoodNode node = mainNode.popFoodNode(mainData.getFoodUIData(food.foodData.id));
                food.node.parent.AddChild(node);
                node.xy = startPos;
                // The flight lasts 0.25 / 1.5, about 0.167 seconds, and foodStatus becomes 2 only
                // when it lands.
                node.TweenMove(food.node.xy, 0.25F / 1.5F).OnComplete(delegate() {
                    node.parent.RemoveChild(node);
                    mainNode.pushFoodNode(node);
                    node = null;

                    food.foodStatus = 2;


                    GuideDataHandler.PostNotification("FoodStartStayNotification");

                    TableNode tableNode = (TableNode)unitMgr.table.node;
                    tableNode.startNode.kitchenTableNode.potReset();


                });
                // Removed at once, so update and further clicks skip the circle logic while the
                // copy is still flying.
                deleteCircleNode();
            }
		}

		base.onClick();
	}

    private void createCircleNode() {
        // Stops a second circle node from being created for the same food.
        if (_circleNode != null) {
            return;
        }
        Table table = (Table) unitMgr.table;
        Food food = (Food)unit;

        _circleNode = mainNode.popFoodCircleNode(mainData.getFoodUIData(food.foodData.id));
        table.node.AddChild(_circleNode);

        _circleNode.xy = table.getStartCirclePosition();

        _circleNode.direction = TableCircle.Left;
        _circleNode.rotation = (float)TableCircle.getDirectRotation(_circleNode.direction);

        // Speed is chosen so one lap takes the food's circle time; for example, loop length 1200
        // and time 6 give speed 200.
        _circleNode.speed = table.getCircleLength() / mainData.getFoodCircleTime(food.foodData);
    }

    private void deleteCircleNode() {
        // Returns immediately when there is no node, so stop, stopCircle and onClick can all call
        // it.
        if (_circleNode == null) {
            return;
        }
        _circleNode.parent.RemoveChild(_circleNode);
        mainNode.pushFoodCircleNode(_circleNode);
        _circleNode = null;
    }
}
