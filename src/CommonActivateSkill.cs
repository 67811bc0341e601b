/*
 * Plays the standard food activation: a Prepare plate animation, then a PrepareOver animation that
 * a click can cut short, then a Stay burst, after which the food is shown again. updatePrepare and
 * updatePrepareOver measure the base _currentDelay against _delay, and updateStay measures it
 * against _stayDelay. Every stage change is made by assigning status. Guide notifications are
 * posted when PrepareOver and Stay begin.
 */
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;
using EducationUI;
using UnityEngine;

public class CommonActivateSkill : ActivateSkill {

	SkeletonAnimation _prepareSa;

    public CommonActivateSkill() {

    }

    public override void startWithUnit(Unit unit) {
        base.startWithUnit(unit);

        Food food = (Food) this.unit;
        // Only a data status of 1 animates, and source 5 is excluded from that. Every other case
        // goes straight to Over, which finishes the skill at once; its final state is then
        // committed on stop.
        if (food.foodData.status == 1) {
            food.foodStatus = food.foodData.status;
            if (food.foodData.source != 5) {
                status = ActivateSkillStatus.Prepare;
            } else {
                status = ActivateSkillStatus.Over;
            }
        } else {
            status = ActivateSkillStatus.Over;
        }
    }

    protected override void runPrepareAction() {
        base.runPrepareAction();

        Food food = (Food)unit;

        // Hides the food while the effect plays; updateToFinalStatus restores alpha to 1.
        unit.node.alpha = 0;

        _prepareSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_401", 2);
        unit.node.parent.AddChild(_prepareSa.graph);
        _prepareSa.graph.xy = unit.node.xy;

        // With byData set, the opening animation is skipped and the nested status change starts
        // PrepareOver immediately.
        if (food.byData) {
            status = ActivateSkillStatus.PrepareOver;
        } else {
            int plateType = FoodSource.PlateTypes.objectValue(food.foodData.source, FoodSource.PlateTypeSilver);
            // The value setAnimation returns becomes the Prepare duration. Gold plates play ui3;
            // every other plate type plays ui1, and an unlisted source defaults to silver.
            _delay = _prepareSa.setAnimation(plateType == FoodSource.PlateTypeGold ? "ui3" : "ui1", false);
        }

    }

    protected override void runPrepareOverAction() {
        base.runPrepareOverAction();

        Food food = (Food) unit;
        int plateType = FoodSource.PlateTypes.objectValue(food.foodData.source, FoodSource.PlateTypeSilver);
        _prepareSa.setAnimation(plateType == FoodSource.PlateTypeGold ? "ui4" : "ui2", false);

        // PrepareOver waits 30 for source 6 and 8 otherwise, in the same units as dt, unless a
        // click ends it sooner.
        _delay = food.foodData.source == 6 ? 30 : 8;

        GuideDataHandler.PostNotification("FoodActivatePrepareOverNotification");
    }

    protected override void runStayAction() {
        // The base call commits the final state first: the food becomes visible again, its status
        // changes from 1 to 2, and the food data is saved.
        base.runStayAction();

        if (_prepareSa != null) {
            _prepareSa.graph.removeFromParent(true);
            _prepareSa = null;
        }

        SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_402", 2);
        unit.node.parent.AddChild(sa.graph);
        sa.graph.xy = unit.node.xy;
        // This effect removes itself when it finishes, and the duration it returns becomes the
        // Stay timeout that updateStay checks.
        _stayDelay = sa.runRemoveActionByAnimation("ui1");

        GuideDataHandler.PostNotification("FoodActivateStayNotification");
    }

    protected override void runOverAction() {
        base.runOverAction();
    }

    protected override void updatePrepare(float dt) {
        base.updatePrepare(dt);

        _currentDelay += dt;
        // Example: with _delay 1.5 and frames of dt 0.0167, PrepareOver starts on about the 90th
        // frame.
        if (_currentDelay >= _delay) {
            status = ActivateSkillStatus.PrepareOver;
        }
    }

    protected override void updatePrepareOver(float dt) {
        base.updatePrepareOver(dt);

        _currentDelay += dt;
        if (_currentDelay >= _delay) {
            status = ActivateSkillStatus.Stay;
        }
    }

    protected override void updateStay(float dt) {
        base.updateStay(dt);

        _currentDelay += dt;
        if (_currentDelay >= _stayDelay) {
            status = ActivateSkillStatus.Over;
        }
    }

    public override void onClick() {
        // A click only has an effect during PrepareOver, where it skips the rest of the wait and
        // jumps to Stay.
        if (_status == ActivateSkillStatus.PrepareOver) {
            status = ActivateSkillStatus.Stay;
        }

        base.onClick();
    }

    protected override void updateToFinalStatus() {
        // This is reached from runStayAction and again from stop, so the flag makes the commit run
        // only once.
        if (_isFinalStatus) {
            return;
        }
        _isFinalStatus = true;

        unit.node.alpha = 1;

        Food food = (Food) unit;

        // Only status 1 advances to 2; any other data status is copied to foodStatus unchanged.
        if (food.foodStatus == 1) {
            food.foodData.status = 2;
        }
        food.foodStatus = food.foodData.status;

        base.updateToFinalStatus();
    }

    public override void updatePosition() {
        base.updatePosition();

        // Keeps the prepare effect on top of the food when the food moves.
        if (_prepareSa != null) {
            _prepareSa.graph.xy = unit.node.xy;
        }
    }
}
