// 0 is the state before a skill starts, so that its first status runs its action.
public enum ActivateSkillStatus
{
    Prepare = 1,
    PrepareOver,
    Stay,
    Over,
}
