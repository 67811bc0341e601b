/// <summary>
/// Fires when the event data returned by getEventUIData(1) has status Unlock; any other status
/// leaves Triggered false.
/// </summary>
public class Guide6Trigger : GuideTrigger
{
    public Guide6Trigger()
    {

    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        EventUIData data = EducationUI.EducationNode.Instance.mainData.getEventUIData(1);
        if(data.eventData.status != EventStatus.Unlock)
        {
            return;
        }

        Triggered = true;
    }
}
