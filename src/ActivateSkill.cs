/*
 * Drives a food unit through four activation stages, Prepare, PrepareOver, Stay and Over, as a
 * skill that runs on a unit. Assigning the status property fires that stage's one-time run action
 * and then resets the shared _currentDelay timer. Each frame, update sends dt to the per-stage
 * update hook that matches the current status. Entering Stay already commits the final state
 * through updateToFinalStatus, and reaching Over sets _normalOver, which is what isDone reports.
 */
using SimpleJSON;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;
using EducationUI;

public class ActivateSkill : SkillInterval {
    protected bool _normalOver;

    protected float _delay;
    protected float _currentDelay;
    protected float _stayDelay;

    protected bool _isFinalStatus;

    public ActivateSkill() {

    }

    protected ActivateSkillStatus _status;

    /// <summary>
    /// Assigning the same status again is ignored, so each run action fires once per change. A run
    /// action may assign a new status itself, and that nested change completes before the outer
    /// call resets the timer.
    /// </summary>
    protected ActivateSkillStatus status {
        get {
            return _status;
        }
        set {
            if (_status == value) {
                return;
            }
            _status = value;

            if (_status == ActivateSkillStatus.Prepare) {
                runPrepareAction();
            } else if (_status == ActivateSkillStatus.PrepareOver) {
                runPrepareOverAction();
            } else if (_status == ActivateSkillStatus.Stay) {
                runStayAction();
            } else if (_status == ActivateSkillStatus.Over) {
                runOverAction();
            }

            // Reset after the run action, so every stage's timer starts at zero, while the run
            // action can still read the elapsed time of the previous stage.
            _currentDelay = 0;
        }
    }

    public override void startWithUnit(Unit unit) {
        base.startWithUnit(unit);
        _normalOver = false;

        _isFinalStatus = false;

        // Assumes the unit is a Food; if it is not, the cast throws InvalidCastException.
        Food food = (Food) this.unit;
        food.updatePosition();
    }

    public override void update(float dt) {
        base.update(dt);
        if (_status == ActivateSkillStatus.Prepare) {
            updatePrepare(dt);
        } else if (_status == ActivateSkillStatus.PrepareOver) {
            updatePrepareOver(dt);
        } else if (_status == ActivateSkillStatus.Stay) {
            updateStay(dt);
        } else if (_status == ActivateSkillStatus.Over) {
            updateOver(dt);
        }
    }

    public override void stop() {
        // Only a skill that reached Over commits its final state here. Subclass overrides guard
        // with _isFinalStatus, so a commit already made on entering Stay is not repeated.
        if (_normalOver) {
            updateToFinalStatus();
        }
        base.stop();
    }

    public override bool isDone() {
        return _normalOver;
    }

    protected virtual void runPrepareAction() {

    }

    protected virtual void runPrepareOverAction() {

    }

    protected virtual void runStayAction() {
        // Entering Stay commits the final state immediately, before the Stay effect has finished
        // playing.
        updateToFinalStatus();
    }

    protected virtual void runOverAction() {
        _normalOver = true;
    }

    protected virtual void updatePrepare(float dt) {

    }

    protected virtual void updatePrepareOver(float dt) {

    }

    protected virtual void updateStay(float dt) {

    }

    protected virtual void updateOver(float dt) {

    }

    protected virtual void updateToFinalStatus() {
        // Persists food data; subclass overrides set their status fields first and call this last.
        mainData.saveFood();
    }
}
