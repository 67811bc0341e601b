// A skill that runs on a unit over time: its SkillManager starts it, updates it, passes it the unit's events and stops it.
public class SkillInterval {
    public string tag;
    public bool needRemove;

    public Unit unit { get; private set; }

    public EducationData mainData {
        get { return unit.mainData; }
    }

    public EducationUI.EducationNode mainNode {
        get { return unit.mainNode; }
    }

    public UnitManager unitMgr {
        get { return unit.unitMgr; }
    }

    public virtual void startWithUnit(Unit unit) {
        this.unit = unit;
    }

    public virtual void update(float dt) {
    }

    public virtual void stop() {
        unit = null;
    }

    public virtual bool isDone() {
        return false;
    }

    public virtual void startCircle() {
    }

    public virtual void stopCircle() {
    }

    public virtual void onClick() {
    }

    public virtual void updatePosition() {
    }
}
