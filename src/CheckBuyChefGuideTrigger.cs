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
            if(data.status == 3 && data.Config.type == 1)
            {
                return;
            }
        }

        Triggered = true;
    }
}
