/// <summary>
/// Fires only when no chef whose config type is Resource is unlocked; finding even one unlocked
/// resource chef leaves Triggered false. The chef list is read from the education node's main data
/// on every check.
/// </summary>
public class CheckBuyChefGuideTrigger : GuideTrigger
{
    public CheckBuyChefGuideTrigger()
    {
    }

    protected override void CheckTrigger()
    {
        Triggered = false;
        ChefData[] datas = EducationUI.EducationNode.Instance.mainData.getChefDatas();

        foreach(ChefData data in datas)
        {
            if(data.status == ChefStatus.Unlock && data.Config.type == ChefType.Resource)
            {
                return;
            }
        }

        Triggered = true;
    }
}
