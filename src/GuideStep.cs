/*
 * Base class for one step of a guide, run as a state machine by repeated UpdateStatus calls. Start
 * leads to StepPrepare, Prepare to StepProcess, Process to the per-frame ProcessUpdateStatus hook,
 * and Complete to StepIn, which asks the owning GuideConfig for the next step. Init must run first
 * to set both configs. Start then registers the completion notifications, all keyed on this
 * instance so that Stop can remove them in one call. StepComplete records progress through the
 * guide data handler, and StepEnd stops the step and ends the whole guide.
 */
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

public class GuideStep
{
    public const string GuideStepResourceNameAnything = "anything";
    /// <summary>
    /// Holds the owning guide config; ClearGuideData sets it to null, and several methods then
    /// treat the step as detached.
    /// </summary>
    public GuideConfig GuideConfig;
    public GuideStepConfig Config;
    public GuideStepStatus Status;
    /// <summary>
    /// Stop sets this flag and Start clears it; while set, the scroll-pane touch helpers leave
    /// lists alone.
    /// </summary>
    protected bool _isDestroyed;

    public GuideStep()
    {
    }

    /// <summary>
    /// Returns true only for a name that is neither null nor empty.
    /// </summary>
    public bool HadStepCompleteNotification
    {
        get
        {
            string notificationName = Config.StepCompleteNotification;
            return notificationName != null && notificationName != string.Empty;

        }
    }

    public void Init(GuideStepConfig stepConfig, GuideConfig guideData)
    {
        Config = stepConfig;
        GuideConfig = guideData;
        ResetStatus();
    }

    public virtual void Start()
    {
        // Only null is checked here, unlike HadStepCompleteNotification, so an empty name is still
        // registered.
        if (Config.StepCompleteNotification != null)
        {
            NotificationCenter.Default.Register(Config.StepCompleteNotification, this, msg => HandlerStepComplete());
        }
        if (Config.StepCompleteByShowWindow && Config.ResourceName != null)
        {
            // The notification's user info is converted to a string and compared with the resource
            // name; notifications about other windows are ignored.
            NotificationCenter.Default.Register("PopupWindowOnShowNotification", this, msg =>
            {
                if(ObjectConvert.toString(msg.UserInfo, null) == Config.ResourceName)
                {
                    HandlerStepComplete();
                }
            });
        }
        if (Config.StepCompleteByHideWindow && Config.ResourceName != null)
        {
            NotificationCenter.Default.Register("PopupWindowOnHideNotification", this, msg =>
            {
                if (ObjectConvert.toString(msg.UserInfo, null) == Config.ResourceName)
                {
                    HandlerStepComplete();
                }
            });
        }
        // With status set to Start, the next UpdateStatus call runs StepPrepare.
        _isDestroyed = false;
        Status = GuideStepStatus.Start;
    }

    public void Stop()
    {
        _isDestroyed = true;
        // Removes every registration made with this instance as key, including those made in
        // subclass constructors.
        NotificationCenter.Default.RemoveRegister(this);
        Status = GuideStepStatus.None;
    }

    public virtual void ResetStatus()
    {
        Status = GuideStepStatus.None;
    }

    /// <summary>
    /// Completion notifications can arrive while another step is current, so completion goes ahead
    /// only for the step being guided.
    /// </summary>
    public virtual void HandlerStepComplete()
    {
        bool isGuidingStep = IsGuidingStep();
        if (isGuidingStep == false)
            return;

        StepComplete();
    }

    public virtual void StepPrepare()
    {
        Status = GuideStepStatus.Prepare;
        Global.Instance.GuideLayer.ResetGuideLayer(Config.HadBackground, false);
    }

    public virtual void StepProcess()
    {
        Status = GuideStepStatus.Process;
    }

    /// <summary>
    /// A second call returns early once the status is already Complete. The method also returns
    /// early when the step is detached from its guide or from its guide data.
    /// </summary>
    public virtual void StepComplete()
    {
        if (Status == GuideStepStatus.Complete)
            return;
        if (GuideConfig == null)
            return;
        if (GuideConfig.GuideData == null)
            return;

        Status = GuideStepStatus.Complete;
        DataHandler<GuideDataHandler>.Instance.StepCompleteGuideData(GuideConfig.GuideData, Config.Id);
        // Clears the guide layer's background once the step is done.
        Global.Instance.GuideLayer.ResetGuideLayer(false, false);

        // With NeedGuideEnd set, the guide ends at once. Otherwise the next UpdateStatus sees
        // Complete and calls StepIn to advance.
        if (Config.NeedGuideEnd)
        {
            StepEnd();
        }
    }

    public virtual void StepEnd()
    {
        Stop();
        GuideConfig.EndGuide();
    }

    public virtual void StepIn()
    {
        this.GuideConfig.NextStep();
    }

    /// <summary>
    /// Each call moves at most one state. For example, a fresh step needs one call to prepare and
    /// one to process, and every later call runs ProcessUpdateStatus until the step completes.
    /// </summary>
    public virtual void UpdateStatus()
    {
        if (Status == GuideStepStatus.Start)
        {
            StepPrepare();
        }
        else if (Status == GuideStepStatus.Prepare)
        {
            StepProcess();
        }
        else if (Status == GuideStepStatus.Process)
        {
            ProcessUpdateStatus();
        }
        else if (Status == GuideStepStatus.Complete)
        {
            StepIn();
        }
    }

    protected virtual void ProcessUpdateStatus()
    {
    }

    /// <summary>
    /// Returns true only when a guide is running and both its current step id and its guide id
    /// match this step's. Any null along the way returns false.
    /// </summary>
    public virtual bool IsGuidingStep()
    {
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding == false)
        {
            return false;
        }

        GuideData guideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;

        if (guideData == null)
        {
            return false;
        }
        if (guideData.GuideConfig.GuideCurrentStep == null)
        {
            return false;
        }
        if (this.GuideConfig == null)
        {
            return false;
        }
        return guideData.GuideConfig.GuideCurrentStep.Config.Id == Config.Id && guideData.GuideConfig.Id == this.GuideConfig.Id;
    }

    /// <summary>
    /// Lets the touch-effect helpers skip a stopped step or a list without a scroll pane.
    /// </summary>
    protected bool CheckListHadScrollPane(GList list)
    {
        return _isDestroyed == false && list != null && list.scrollPane != null;
    }

    public virtual void ClearGuideData()
    {
        Stop();
        GuideConfig = null;
    }

    /// <summary>
    /// Turns off scroll dragging on the list while the step points into it; RestListTouchEffect
    /// turns it back on.
    /// </summary>
    protected virtual void ForbiddenTouchEffect(GList list)
    {
        if (CheckListHadScrollPane(list))
            list.scrollPane.touchEffect = false;
    }

    protected virtual void RestListTouchEffect(GList list)
    {
        if (CheckListHadScrollPane(list))
            list.scrollPane.touchEffect = true;
    }
}
