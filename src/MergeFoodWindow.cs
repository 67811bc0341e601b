/*
 * Popup that shows a food by id, with an optional play animation, and keeps its close button
 * disabled until it is ready. The constructor sets the education node's StopReloadResourceGemUI
 * flag, and CloseBtnEvent clears it. When a reward was taken, CloseBtnEvent then runs the gem
 * animation and checks whether the event is over.
 */
using FairyGUI;

public class MergeFoodWindow: PopupWindow<MergeFoodUI.MergeFoodMainNode>
{
    private BaseUISource _uiSource;
    private int _foodId;
    private bool _playAni;
    public MergeFoodWindow(int foodId, bool playAni = false):base()
    {
        this._uiSource = new BaseUISource(true, "MergeFoodUI");
        base.AddUISource(this._uiSource);
        this.PackageName = "MergeFoodUI";
        this.ResourceName = "MergeFoodMainNode";
        this.PopupWindowSFX = "MergeFoodPopupWindow";
        this._foodId = foodId;
        this._playAni = playAni;
        EducationUI.EducationNode.Instance.StopReloadResourceGemUI = true;
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnShown()
    {
        base.OnShown();
        if (this._playAni)
        {
            ProhibitAppQuit = true;
            // While the animation plays, quitting is blocked and the close button stays
            // untouchable. Both are released only in the completion callback, which also enables
            // sharing.
            this._mainNode.PlayAniEvent(() =>
            {
                this._mainNode.closeButton.touchable = true;
                this._mainNode.CanShare = true;
                ProhibitAppQuit = false;
            });
        }
        else
        {
            this._mainNode.closeButton.touchable = true;
            ProhibitAppQuit = false;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Disabled here and enabled again in OnShown, so the window cannot be closed before it is
        // shown.
        this._mainNode.closeButton.touchable = false;
        this._mainNode.reload(this._foodId, this._playAni);
    }
    
    public override void CloseBtnEvent()
    {
        EducationUI.EducationNode.Instance.StopReloadResourceGemUI = false;
        if(this._mainNode.GetRewardStatus)
            EducationUI.EducationNode.Instance.runGemAnimation();
        TapticEngine.TriggerError();
        base.CloseBtnEvent();
        EducationUI.EducationNode.Instance.checkEventOver();
    }
}
