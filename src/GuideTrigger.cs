/// <summary>
/// Base class for guide triggers. Each trigger is bound to a guide by Id through Init and looks up
/// its GuideConfig from the guide data handler on every access. CheckTrigger sets the Triggered
/// flag, which this base always sets to true, and GuideTriggered runs it directly.
/// CheckCanOperation and CheckBattleCanOperation first skip destroyed or unbound triggers (Id 0), a
/// guide already running, and guide data that is missing or complete; they then run CheckTrigger
/// and pass the guide data to the handler's CheckGuideTrigger. Only CheckCanOperation also honours
/// Global's DontTriggerGuide flag. ClearGuideData marks the trigger destroyed, calls
/// ClearNotification and resets Id to 0.
/// </summary>
public class GuideTrigger
{
    public bool Triggered;
    public int Id;

    protected bool _isDestroyed;

    public GuideTrigger()
    {
    }

    public GuideConfig GuideConfig
    {
        get
        {
            return DataHandler<GuideDataHandler>.Instance.GetGuideConfig(Id);
        }
    }

    public void Init(GuideConfig guideData)
    {
        Id = guideData.Id;
        ResetTrigger();
    }

    public virtual void ResetTrigger()
    {
        Triggered = false;
    }

    public virtual void ClearUserData()
    {
        
    }

    public virtual bool GuideTriggered()
    {
        CheckTrigger();
        return Triggered;
    }

    public virtual void CheckCanOperation()
    {
        if (_isDestroyed)
            return;

        if (Id == 0)
        {
            return;
        }
        if (Global.Instance.DontTriggerGuide)
        {
            return;
        }
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return;
        }
        if (GuideConfig == null)
        {
            return;
        }
        if (GuideConfig.GuideData == null)
        {
            return;
        }
        if (GuideConfig.GuideData.Complete)
        {
            return;
        }
        CheckTrigger();
        DataHandler<GuideDataHandler>.Instance.CheckGuideTrigger(GuideConfig.GuideData);
    }

    public virtual void CheckBattleCanOperation()
    {
        if (_isDestroyed)
            return;

        if (Id == 0)
        {
            return;
        }
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return;
        }
        if (GuideConfig == null)
        {
            return;
        }
        if (GuideConfig.GuideData == null)
        {
            return;
        }
        if (GuideConfig.GuideData.Complete)
        {
            return;
        }
        CheckTrigger();
        DataHandler<GuideDataHandler>.Instance.CheckGuideTrigger(GuideConfig.GuideData);
    }

    protected virtual void CheckTrigger()
    {
        Triggered = true;
    }

    public void ClearGuideData()
    {
        _isDestroyed = true;
        ClearNotification();
        Id = 0;
    }

    protected virtual void ClearNotification()
    {
        
    }
}
