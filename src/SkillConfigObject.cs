// Set up per skill class; the skills here are started by name and need no setting.
public class SkillConfigObject
{
}
