/*
 * Base class for modal FairyGUI popups whose content pane is built in OnInit from PackageName and
 * ResourceName, so subclasses must set both in their constructor. Showing runs DoShowAnimation,
 * which picks one of four tween variants by windowAniType and ends in OnShown; OnShown wires the
 * close buttons, posts a guide notification and lifts the quit block. Closing goes CloseBtnEvent →
 * ClosePopupWindow → Hide (or PopupManager.HideAllWindow), whose hide tween ends in
 * CloseAndDispose. Removal from the stage then fires the one-shot callback, the notifications and
 * the PopupManager queue steps. All popups share GRoot's single modal layer, whose alpha each
 * window rewrites.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using GameLib.NotificationCenter;

public class PopupWindow<T> : Window, IPopupWindow where T : GComponent
{

	/// <summary>
	/// Selects the show/hide tween pair; any value other than Normal, Small or Middle falls through
	/// to the Full variants.
	/// </summary>
	protected WindowAniType windowAniType = WindowAniType.Normal;

	//T
	protected T _mainNode;
	/// <summary>
	/// Content pane cast to T with `as`, so it is null before OnInit and also null if the created
	/// component is not a T.
	/// </summary>
	public T mainNode{
		get{
			return _mainNode;
		}
	}

	//GComponent
	public GComponent MainNode{
		get{
			return (GComponent)_mainNode;
		}
	}

    /// <summary>
    /// Written by each show animation: Normal/Small/Full read the sequence length (0.1667 + 0.125 ≈
    /// 0.29 s); Middle stores a fixed 0.5.
    /// </summary>
    public float DoShowAnimationTime;
    /// <summary>
    /// Applied to the shared modal layer in OnInit, used as the fade target in MiddleShowAnimation,
    /// and read by a window above this one when it closes.
    /// </summary>
    private float _backgroundAlpha = 0.3f;
    /// <summary>
    /// When true, removal from the stage advances PopupManager's queue; ClosePopupWindow overwrites
    /// it with its checkPopup argument.
    /// </summary>
    public bool CheckPopup = true;
    public bool NeedCheckIPhoneX = true;
    public bool ClosePopupTriggerGuide = true;
    public bool OnShowPopupTriggerGuide = true;
    /// <summary>
    /// False skips the tween and the popup sound and calls OnShown directly.
    /// </summary>
    public bool HadPopupAni = true;

    protected string PopupWindowSFX = CommonDefine.PopupWindowSFX;

    public PopupWindow() : base()
    {

    }

    public bool HasBackgroundAlphaChannel { get; set; }

    public string PackageName { get; set; }
    public string ResourceName { get; set; }

    public float BackgroundAlpha
    {
        get
        {
            return _backgroundAlpha;
        }
        set
        {
            this._backgroundAlpha = value;
        }
    }


    /// <summary>
    /// CanQuit returns false while ProhibitAppQuit is set, which lasts from OnInit until OnShown,
    /// so the window only reports CanAppQuit once its show animation has finished.
    /// </summary>
    public bool CanAppQuit { get; set; }
    public bool ProhibitAppQuit { get; set; }
    public bool OnShowWindow { get; set; }
    /// <summary>
    /// Holds one pending close callback; addRemovedFromStageEvent assigns rather than adds, so a
    /// new call replaces any earlier callback and passing null clears it.
    /// </summary>
    public event OnRemovedFromStageEvent _removedFromStageEvent;

    /// <summary>
    /// Invokes and then clears the callback so it fires at most once per assignment.
    /// </summary>
    public void CheckDoRemovedFromStageEvent()
    {
        if (_removedFromStageEvent != null)
        {
            _removedFromStageEvent();
            _removedFromStageEvent = null;
        }
    }

    /// <summary>
    /// The callback stored here runs later, when the hide animation removes the window from the
    /// stage, not when this method returns.
    /// </summary>
    public virtual void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
    {
        addRemovedFromStageEvent(removedFromStageEvent);
        CloseBtnEvent();
    }

    public virtual void addRemovedFromStageEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
    {
        this._removedFromStageEvent = removedFromStageEvent;
    }

    public bool CanQuit()
    {
        if (ProhibitAppQuit)
        {
            return false;
        }
        return CanAppQuit;
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// Order matters: the one-shot callback runs first, then the will-hide notification carrying
    /// ResourceName, then PopupManager's three queue steps if CheckPopup, then the on-hide guide
    /// notification.
    /// </summary>
    public virtual void OnRemovedFromStageEvent()
    {

        CheckDoRemovedFromStageEvent();
        NotificationCenter.Default.Post("PopupWindowWillHideNotification", null, ResourceName);

        if (this.CheckPopup)
        {
            SingletonData<PopupManager>.Instance.TriggerAniOption();
            SingletonData<PopupManager>.Instance.CheckPopupOption(false);
            SingletonData<PopupManager>.Instance.TriggerPopupOption();
        }

        if (this.ClosePopupTriggerGuide)
        {
            NotificationCenter.Default.Post("PopupWindowOnHideNotification", null, ResourceName);
        }
    }

    /// <summary>
    /// Sets the shared modal layer alpha to this window's BackgroundAlpha, which affects every
    /// modal window drawn over that layer.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        
        GRoot.inst.modalLayer.alpha = BackgroundAlpha;
        CanAppQuit = true;
        // Both quit flags start true; ProhibitAppQuit stays true until OnShown clears it.
        ProhibitAppQuit = true;
        modal = true;
        onRemovedFromStage.Add(OnRemovedFromStageEvent);
        HasBackgroundAlphaChannel = true;
        // Needs PackageName and ResourceName already set; subclasses assign them in their
        // constructors before init runs.
        contentPane = UIPackage.CreateObject(PackageName, ResourceName).asCom;

        OnShowWindow = false;

        // On iPhone X the pane loses the top and bottom inset heights and the window moves down by
        // the top inset, e.g. a height of 1334 with insets 44 and 34 gives 1256 tall at y = 44.
        if (Global.Instance.isIPhoneX && NeedCheckIPhoneX)
        {
            contentPane.SetSize(Global.Instance.GRootWH.x, Global.Instance.GRootWH.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
            this.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
        }
        else
        {
            contentPane.size = Global.Instance.GRootWH;
        }

        _mainNode = this.contentPane as T;

    }


    protected override void DoShowAnimation()
    {
        if (HadPopupAni)
        {
            ShowAnimation(OnShown);
        }
        else
        {
            OnShown();
        }

    }

    /// <summary>
    /// The popup sound plays for every variant before the branch picks the tween.
    /// </summary>
    protected virtual void ShowAnimation(TweenCallback callback)
    {
        GameSoundManager.playSFX(PopupWindowSFX, 1f);

        if (windowAniType == WindowAniType.Normal)
        {
            NormalShowAnimation(callback);
        }
        else if (windowAniType == WindowAniType.Small)
        {
            SmallShowAnimation(callback);
        }
        else if (windowAniType == WindowAniType.Middle)
        {
            MiddleShowAnimation(callback);
        }
        else
        {
            FullShowAnimation(callback);
        }

    }


    /// <summary>
    /// Starts at 0.6 scale and transparent, grows to 1.05 while fading in over 1/6 s, then settles
    /// to 1 over 0.125 s before the callback; OnUpdate refreshes batching on every frame while the
    /// scale changes.
    /// </summary>
    protected virtual void NormalShowAnimation(TweenCallback callback)
    {
        this.SetPivot(0.5f, 0.5f);
        this.SetScale(0.6f, 0.6f);

        this.alpha = 0;
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(1.05f, 1.05f), 0.166666667f, true)).Join(this.DoTweenFade(1f, 0.166666667f, true)).Append(this.DoTweenScale(new Vector2(1, 1), 0.125f, true)).OnComplete(callback).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
        this.DoShowAnimationTime = sequence.Duration(true);
     }

    /// <summary>
    /// Same tween as NormalShowAnimation; kept separate so subclasses can override one type alone.
    /// </summary>
    protected virtual void SmallShowAnimation(TweenCallback callback)
    {
        this.SetPivot(0.5f, 0.5f);
        this.SetScale(0.6f, 0.6f);

        this.alpha = 0;
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(1.05f, 1.05f), 0.166666667f, true)).Join(this.DoTweenFade(1f, 0.166666667f, true)).Append(this.DoTweenScale(new Vector2(1, 1), 0.125f, true)).OnComplete(callback).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
        this.DoShowAnimationTime = sequence.Duration(true);
    }

    /// <summary>
    /// Starts at 0.35 scale, 800 below its y and transparent, with the modal layer at 0. Standalone
    /// tweens wait 1/6 s, then over 1/6 s fade in, rise to 140 above y and overshoot to 1.03,
    /// ending near 0.333 s. The sequence waits 0.2333 s, calls the hook, waits 0.1 s more (≈0.333
    /// s) and then settles to scale 1 at y over 1/6 s, so the callback fires at about 0.5 s, the
    /// value stored as DoShowAnimationTime.
    /// </summary>
    protected virtual void MiddleShowAnimation(TweenCallback callback){

        this.SetPivot(0.5f, 0.5f);
        this.SetScale(0.35f, 0.35f);
        // The original y is captured before the 800 offset so both the overshoot and the final
        // tween measure from the real position.
        float _y = this.y;
        this.y = _y + 800;
        this.alpha = 0;

        GRoot.inst.modalLayer.alpha = 0;
        GRoot.inst.modalLayer.TweenFade(BackgroundAlpha, 0.166666667f).SetDelay(0.166666667f);

        this.TweenFade(1, 0.166666667f).SetDelay(0.166666667f);
        this.TweenScale(new Vector2(1.03f, 1.03f), 0.166666667f).SetDelay(0.166666667f);
        this.TweenMoveY(_y - 140f, 0.166666667f).SetDelay(0.166666667f);

        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.AppendInterval(0.23333334f).AppendCallback(MiddleShowAnimationHook).AppendInterval(0.1f);
        sequence.Append(this.DoTweenScale(new Vector2(1f, 1f), 0.166666667f, true)).Join(this.DoTweenMoveY(_y, 0.166666667f, true)).OnComplete(callback).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
        this.DoShowAnimationTime = 0.5f;
    }

    /// <summary>
    /// Empty; called 0.2333 s into the Middle show tween, during the overshoot.
    /// </summary>
    protected virtual void MiddleShowAnimationHook(){

    }

    protected virtual void FullShowAnimation(TweenCallback callback)
    {
        this.SetPivot(0.5f, 0.5f);
        this.SetScale(0.6f, 0.6f);
        this.alpha = 0;
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(1.05f, 1.05f), 0.166666667f, true)).Join(this.DoTweenFade(1f, 0.166666667f, true)).Append(this.DoTweenScale(new Vector2(1, 1), 0.125f, true)).OnComplete(callback).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
        this.DoShowAnimationTime = sequence.Duration(true);
    }

    /// <summary>
    /// Every branch ends by calling CloseAndDispose once its tween completes.
    /// </summary>
    protected override void DoHideAnimation()
    {
        if (windowAniType == WindowAniType.Normal)
        {
            NormalDoHideAnimation();
        }
        else if (windowAniType == WindowAniType.Small)
        {
            SmallDoHideAnimation();
        }
        else if (windowAniType == WindowAniType.Middle)
        {
            MiddleDoHideAnimation();
        }
        else
        {
            FullDoHideAnimation();
        }

    }

    /// <summary>
    /// Reverse of the normal show: scale to 0.6 and fade out together over 0.125 s, then close and
    /// dispose.
    /// </summary>
    protected virtual void NormalDoHideAnimation()
    {
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(0.6f, 0.6f), 0.125f, true)).Join(this.DoTweenFade(0f, 0.125f, true)).AppendCallback(CloseAndDispose).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );

    }

    protected virtual void SmallDoHideAnimation()
    {
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(0.6f, 0.6f), 0.125f, true)).Join(this.DoTweenFade(0f, 0.125f, true)).AppendCallback(CloseAndDispose).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
    }

    /// <summary>
    /// Standalone tweens first rise 140 and swell to 1.05 over 1/6 s; the sequence waits that same
    /// 1/6 s, then fades both window and modal layer while shrinking to 0.35 and dropping to 800
    /// below the original y over another 1/6 s, disposing at about 0.333 s.
    /// </summary>
    protected virtual void MiddleDoHideAnimation()
    {
        float _y = this.y;
        this.TweenScale(new Vector2(1.05f, 1.05f), 0.166666667f);
        this.TweenMoveY(_y - 140f, 0.166666667f);

        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.AppendInterval(0.166666667f).AppendCallback(()=>{
            GRoot.inst.modalLayer.TweenFade(0f, 0.166666667f);
            this.TweenFade(0f, 0.166666667f);
        });
        sequence.Append(this.DoTweenScale(new Vector2(0.35f, 0.35f), 0.166666667f, true)).Join(this.DoTweenMoveY(_y + 800f, 0.166666667f, true)).OnComplete(CloseAndDispose).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
    }


    protected virtual void FullDoHideAnimation()
    {
        var sequence = FairyGUIAction.CreateSequence(this);
        sequence.Append(this.DoTweenScale(new Vector2(0.6f, 0.6f), 0.125f, true)).Join(this.DoTweenFade(0f, 0.125f, true)).AppendCallback(CloseAndDispose).OnUpdate(() =>
            {
                InvalidateBatchingState();
            }
            );
    }

    protected override void OnShown()
    {
        // Both names are optional; children that are absent are skipped, and any present ones
        // close the window through CloseBtnEvent.
        string[] buttonNames = new string[] { "closeButton", "fullScreenCloseButton" };
        foreach (string buttonName in buttonNames)
        {
            GObject button = this.contentPane.GetChild(buttonName);
            if (button != null)
            {
                button.onClick.Add(CloseBtnEvent);
            }
        }

        SingletonData<PopupManager>.Instance.CheckWindowOcclusionCulling(null);
        InvalidateBatchingState();

        if (OnShowPopupTriggerGuide)
        {
            NotificationCenter.Default.Post("PopupWindowOnShowNotification", null, ResourceName);
        }

        // From here CanQuit depends only on CanAppQuit.
        ProhibitAppQuit = false;
        OnShowWindow = true;
    }

    protected override void OnHide()
    {
    }

    /// <summary>
    /// Passes the window's current CheckPopup so a button close keeps whatever queue behaviour was
    /// configured.
    /// </summary>
    public virtual void CloseBtnEvent()
    {
        ClosePopupWindow(CheckPopup);
    }

    protected virtual void ClosePopupWindow(bool checkPopup = true)
    {
        ClosePopupWindow(false, checkPopup);
    }

    /// <summary>
    /// Before hiding, the modal layer alpha is switched to the BackgroundAlpha of PopupManager's
    /// second window so the dimming matches the popup that stays visible. With cleanStack true,
    /// PopupManager hides every window instead of only this one.
    /// </summary>
    protected virtual void ClosePopupWindow(bool cleanStack, bool checkPopup = true)
    {
        SingletonData<PopupManager>.Instance.CheckWindowOcclusionCulling(this);

        this.CheckPopup = checkPopup;

        IPopupWindow popConfigData = SingletonData<PopupManager>.Instance.GetSecondWindow();
        if (popConfigData != null)
        {
            //如果下一个弹窗存在，先设置当前弹窗透明度
            GRoot.inst.modalLayer.alpha = popConfigData.BackgroundAlpha;
        }

        if (cleanStack)
        {
            SingletonData<PopupManager>.Instance.HideAllWindow();
        }
        else
        {
            this.Hide();
        }
    }

    /// <summary>
    /// The true argument tells GRoot to dispose the window as it removes it, so no window is reused
    /// after its hide animation.
    /// </summary>
    protected virtual void CloseAndDispose()
    {
        root.HideWindowImmediately(this, true);
    }
}
