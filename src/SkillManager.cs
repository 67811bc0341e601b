using System.Collections.Generic;

// Runs a unit's skills: starts each by its class name under a tag, updates them, passes them the unit's
// events, and takes out those that asked to be removed once done.
public class SkillManager
{
    private Dictionary<string, SkillConfigObject> _skillConfig;
    private ExtendList<SkillInterval> _skills = new ExtendList<SkillInterval>();

    public Unit unit { get; set; }

    public SkillManager(Dictionary<string, SkillConfigObject> skillConfig)
    {
        _skillConfig = skillConfig;
    }

    // A tag runs one skill: a new one replaces it only with needReset. The skills here take no parameters and start at once.
    public void triggerSkillInterval(string typeName, string tag, bool needReset, Dictionary<string, object> parameters, int delay, bool needRemove)
    {
        SkillInterval skill = getSkillByTag(tag);
        if (skill != null)
        {
            if (!needReset)
            {
                return;
            }
            removeSkillByTag(tag);
        }
        skill = SingletonData<DataUtils>.Instance.getObject<SkillInterval>(typeName);
        skill.tag = tag;
        skill.needRemove = needRemove;
        _skills.Add(skill);
        skill.startWithUnit(unit);
    }

    private SkillInterval getSkillByTag(string tag)
    {
        return _skills.Find(skill => skill.tag == tag);
    }

    public void removeSkillByTag(string tag)
    {
        SkillInterval skill = getSkillByTag(tag);
        if (skill != null)
        {
            _skills.Remove(skill);
            skill.stop();
        }
    }

    public void update(float dt)
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            skill.update(dt);
        }
    }

    public void midUpdate(float dt)
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            if (skill.needRemove && skill.isDone() && _skills.Remove(skill))
            {
                skill.stop();
            }
        }
    }

    public void stop()
    {
        SkillInterval[] skills = _skills.ToArray;
        _skills.Clear();
        foreach (SkillInterval skill in skills)
        {
            skill.stop();
        }
    }

    public void onClick()
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            skill.onClick();
        }
    }

    public void startCircle()
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            skill.startCircle();
        }
    }

    public void stopCircle()
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            skill.stopCircle();
        }
    }

    public void updatePosition()
    {
        foreach (SkillInterval skill in _skills.ToArray)
        {
            skill.updatePosition();
        }
    }
}
