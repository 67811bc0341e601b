/*
 * Plays a merge animation for a compound food. Two pooled food nodes, built from the UI data of
 * the food id one lower, follow the food1 and food2 bones of a Spine effect. Prepare has no timer;
 * the effect's merge event triggers PrepareOver, which cleans up and moves straight to Stay. Stay
 * plays a merge burst and a sound, then counts down _stayDelay before reaching Over, while the
 * food is shown with data status 2.
 */
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;
using EducationUI;
using Spine;
using UnityEngine;

public class CompoundActivateSkill : ActivateSkill {

	SkeletonAnimation _prepareSa;

    Bone _food1Bone;
    Bone _food2Bone;

    FoodNode _food1Node;
    FoodNode _food2Node;

    public CompoundActivateSkill() {

    }

    public override void startWithUnit(Unit unit) {
        base.startWithUnit(unit);

        Food food = (Food) this.unit;
        food.foodStatus = food.foodData.status;
        // Every compound activation animates, whatever its data status is.
        status = ActivateSkillStatus.Prepare;
    }

    public override void stop() {
        base.stop();
    }

    protected override void runPrepareAction() {
        base.runPrepareAction();

        Food food = (Food)unit;

        unit.node.alpha = 0;

        _prepareSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_408", 2);
        unit.node.parent.AddChild(_prepareSa.graph);
        _prepareSa.graph.xy = unit.node.xy;

        // The full length of ui1, used later only to derive the Stay time.
        _delay = _prepareSa.setAnimation("ui1", false);

        // The event is matched by its ToString text, and reaching the merge event ends Prepare.
        _prepareSa.state.Event += delegate (TrackEntry trackEntry, Spine.Event e) {
            if (e.ToString() == "merge") {
                status = ActivateSkillStatus.PrepareOver;
            }
        };


        _food1Bone = _prepareSa.getBoneByName("food1");
        // The node is taken from mainNode's pool, and runPrepareOverAction returns both nodes with
        // pushFoodNode.
        _food1Node = mainNode.popFoodNode(mainData.getFoodUIData(food.foodData.id - 1));
        unit.node.parent.AddChild(_food1Node);
        Vector2 pos1 = new Vector2(_food1Bone.WorldX, _food1Bone.WorldY);
        // Converts the bone's position from the effect's space into the node's parent space, so
        // the copy sits on the bone.
        _food1Node.xy = _prepareSa.graph.TransformPoint(pos1, _food1Node.parent);

        _food2Bone = _prepareSa.getBoneByName("food2");
        _food2Node = mainNode.popFoodNode(mainData.getFoodUIData(food.foodData.id - 1));
        unit.node.parent.AddChild(_food2Node);
        Vector2 pos2 = new Vector2(_food2Bone.WorldX, _food2Bone.WorldY);
        _food2Node.xy = _prepareSa.graph.TransformPoint(pos2, _food2Node.parent);



    }

    protected override void runPrepareOverAction() {
        base.runPrepareOverAction();

        _food1Node.parent.RemoveChild(_food1Node);        
        mainNode.pushFoodNode(_food1Node);
        _food1Node = null;

        _food2Node.parent.RemoveChild(_food2Node);
        mainNode.pushFoodNode(_food2Node);
        _food2Node = null;

        _food1Bone = null;
        _food2Bone = null;

        // Computed before the status setter zeroes _currentDelay. updatePrepare does not advance
        // _currentDelay, so it is still 0 here and Stay lasts the whole ui1 length; for example,
        // ui1 of 2.0 gives _stayDelay 2.0.
        _stayDelay = _delay - _currentDelay;
        _delay = 0;

        // This nested status change starts Stay inside the current call, so updatePrepareOver
        // never runs for this skill.
        status = ActivateSkillStatus.Stay;
    }

    protected override void runStayAction() {
        base.runStayAction();

        if (_prepareSa != null) {
            _prepareSa.graph.removeFromParent(true);
            _prepareSa = null;
        }

        SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_403", 2);
        unit.node.parent.AddChild(sa.graph);
        sa.graph.xy = unit.node.xy;
        // The duration this effect returns is ignored; Stay timing comes from _stayDelay instead.
        sa.runRemoveActionByAnimation("ui1");

        GameSoundManager.playSFX(CommonDefine.FoodMergeSFX, 1);
    }

    protected override void updatePrepare(float dt) {
        base.updatePrepare(dt);

        // Each frame the two copies follow the animated bones; this relies on runPrepareAction
        // having set the bones and nodes.
        Vector2 pos1 = new Vector2(_food1Bone.WorldX, _food1Bone.WorldY);
        _food1Node.xy = _prepareSa.graph.TransformPoint(pos1, _food1Node.parent);

        Vector2 pos2 = new Vector2(_food2Bone.WorldX, _food2Bone.WorldY);
        _food2Node.xy = _prepareSa.graph.TransformPoint(pos2, _food2Node.parent);
    }

    protected override void updateStay(float dt) {
        base.updateStay(dt);

        _currentDelay += dt;
        if (_currentDelay >= _stayDelay) {
            status = ActivateSkillStatus.Over;
        }
    }

    protected override void updateToFinalStatus() {
        // Runs once, even though both runStayAction and stop call it.
        if (_isFinalStatus) {
            return;
        }
        _isFinalStatus = true;

        unit.node.alpha = 1;

        Food food = (Food)unit;
        // Unlike the common skill, data status is set to 2 unconditionally.
        food.foodData.status = 2;
        food.foodStatus = food.foodData.status;

        base.updateToFinalStatus();
    }
}
