/// <summary>
/// Fires once the main data's current maximum id reaches the configured trigger food id; for
/// example, trigger 5 with max 4 stays false, and max 5 fires.
/// </summary>
public class FoodIdGuideTrigger : GuideTrigger
{
    public FoodIdGuideTrigger()
    {
    }

    protected override void CheckTrigger()
    {
        Triggered = false;
        if (GuideConfig.Trigger.FoodId > EducationUI.EducationNode.Instance.mainData.currentMaxId)
        {
            return;
        }

        Triggered = true;
    }
}
