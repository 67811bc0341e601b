/*
 * Adds NPC dialogue to a guide step. After the base preparation it loads the step's text list,
 * then ProcessUpdateStatus and the TextStatus setter move through show-in, typing,
 * waiting-for-touch and show-out phases. Animation callbacks and guide-layer mask touches,
 * received by notification, advance the state. Consecutive texts at the same location are swapped
 * in place, while a change of location first plays a show-out animation. Dismissing the last text
 * completes the step. Subclasses call SetGestures in StepProcess to point the guide layer at their
 * target.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

public class NPCGuideStep : GuideStep
{
    /// <summary>
    /// InitTexts copies this value from the config.
    /// </summary>
    protected string _textType;
    protected List<GuideTextConfig> _textList;
    /// <summary>
    /// Holds the index of the text currently shown in _textList.
    /// </summary>
    protected int _playTextIndex;
    private NPCGuideStepStatus _textStatus;
    /// <summary>
    /// Drives the typing in the ShowText phase; when it is null, the text counts as fully shown.
    /// </summary>
    private TypingEffect _typingEffect;
    /// <summary>
    /// True when the config supplied at least one text; it decides whether StepProcess starts the
    /// dialogue.
    /// </summary>
    private bool _hadTexts;
    /// <summary>
    /// When set, StepEnd and StepComplete restore this list's touch effect and then drop it.
    /// </summary>
    protected GList _mainList;

    public NPCGuideStep()
    {
        // Touches on the guide layer mask advance the dialogue. The registration is keyed on this
        // instance, so GuideStep.Stop removes it.
        NotificationCenter.Default.Register("TouchGuideLayerMaskNotification", this, msg => TouchGuideLayerMaskEvent());
        _textList = new List<GuideTextConfig>();
        TextStatus = NPCGuideStepStatus.None;
    }

    public NPCGuideStepStatus TextStatus
    {
        get
        {
            return _textStatus;
        }
        set
        {
            // Setting the same value again does nothing, so each transition's side effect runs
            // once per change.
            if (_textStatus == value)
                return;

            _textStatus = value;
            // ShowText restores normal touch; ShowTextPrepare starts the show-in animation;
            // ShowOutPrepare and ShowTextEnd call overridable hooks; ShowInPrepare resets the
            // guide layer using the config's background flag.
            if (_textStatus == NPCGuideStepStatus.ShowText)
            {
                Global.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
            }
            else if (_textStatus == NPCGuideStepStatus.ShowTextPrepare)
            {
                ShowTextPrepareEvent();
            }
            else if (_textStatus == NPCGuideStepStatus.ShowOutPrepare)
            {
                ShowOutPrepareEvent();
            }
            else if (_textStatus == NPCGuideStepStatus.ShowTextEnd)
            {
                ShowTextEndEvent();
            }
            else if (_textStatus == NPCGuideStepStatus.ShowInPrepare)
            {
                Global.Instance.ResetGuideLayer(Config.HadBackground, Config.HadBackground);
            }
        }
    }

    public override void ClearGuideData()
    {
        _mainList = null;
        base.ClearGuideData();
    }

    public virtual void InitTexts()
    {
        _textList.Clear();
        // The texts come from a protobuf repeated field and are copied into the local list; a null
        // field leaves the list empty.
        Google.Protobuf.Collections.RepeatedField<GuideTextConfig> texts = Config.TextList;
        if (texts != null)
        {
            _textList.AddRange(texts);
        }
        _hadTexts = _textList.Count > 0;
        _playTextIndex = 0;
        _textType = Config.TextType;
        bool hideArrow = Config.HideArrow;
        // The arrow tip label is shown unless HideArrow is set.
        SetNpcDialogArrowVisible(hideArrow);
    }

    public GuideTextConfig GetTextData(int index)
    {
        // Looks up the element at the given index through ListConvert.
        return ListConvert.objectValue<GuideTextConfig>(_textList, index);
    }

    public IPopupWindow GetTopWindow()
    {
        return SingletonData<PopupManager>.Instance.GetTopWindow();
    }

    public override void StepPrepare()
    {
        base.StepPrepare();
        InitTexts();
    }

    /// <summary>
    /// With no texts the status stays None, so neither the per-frame handler nor mask touches
    /// advance this step. Completion must then come from elsewhere, such as the configured
    /// notifications.
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();
        if (_hadTexts == true)
        {
            TextStatus = NPCGuideStepStatus.ShowInPrepare;
        }
        else
        {
            TextStatus = NPCGuideStepStatus.None;
        }
    }

    public override void StepEnd()
    {
        // Restores the list's scroll touch before the base ends the guide.
        if (_mainList != null)
        {
            RestListTouchEffect(_mainList);
            _mainList = null;
        }
        TextStatus = NPCGuideStepStatus.None;
        base.StepEnd();
    }

    public override void StepComplete()
    {
        if (_mainList != null)
        {
            RestListTouchEffect(_mainList);
            _mainList = null;
        }
        TextStatus = NPCGuideStepStatus.None;
        base.StepComplete();
    }

    /// <summary>
    /// Per-frame dialogue driver. ShowTextPrepare, ShowTextEnd and ShowOutPrepare do nothing here
    /// because they wait for an animation callback or a touch.
    /// </summary>
    protected override void ProcessUpdateStatus()
    {
        if (_textStatus == NPCGuideStepStatus.None)
        {
            return;
        }
        else if (_textStatus == NPCGuideStepStatus.ShowInPrepare)
        {
            ShowInPrepareEvent();
        }
        else if (_textStatus == NPCGuideStepStatus.ShowIn)
        {
            ShowInEvent();
        }
        else if (_textStatus == NPCGuideStepStatus.ShowText)
        {
            // Typing advances by one Print call per frame. When Print returns false, or when no
            // typing effect exists, the text is finished.
            if (_typingEffect != null)
            {
                if (_typingEffect.Print() == false)
                {
                    NPCTextAnimationFinish();
                }
            }
            else
            {
                NPCTextAnimationFinish();
            }
        }
        else if (_textStatus == NPCGuideStepStatus.ShowOut)
        {
            ShowOutEvent();
        }
    }

    /// <summary>
    /// Pushes the current text and its location into the guide layer's dialog and drops any typing
    /// effect; it does nothing when there is no guide layer.
    /// </summary>
    private void ReloadNpcMainView()
    {
        GuideTextConfig data = this.GetTextData(_playTextIndex);
        string text = data.Text;
        string location = data.Location;
        if (Global.Instance.HadGuideLayer())
        {
            Global.Instance.GuideLayer.ReloadNPCDialogText(text, location);
            if (_typingEffect != null)
            {
                _typingEffect = null;
            }
        }
    }

    /// <summary>
    /// Runs once per text: load the view, prepare the animation for its location, then switch to
    /// ShowIn. On the next frame ShowIn becomes ShowTextPrepare, which plays the show-in animation.
    /// </summary>
    public virtual void ShowInPrepareEvent()
    {
        ReloadNpcMainView();
        RestNPCAnimationView();
        TextStatus = NPCGuideStepStatus.ShowIn;
    }

    public virtual void ShowInEvent()
    {
        TextStatus = NPCGuideStepStatus.ShowTextPrepare;
    }

    public virtual void ShowTextPrepareEvent()
    {
        PlayNPCAnimation();
    }

    public virtual void ShowOutEvent()
    {
        StepComplete();
        TextStatus = NPCGuideStepStatus.None;
    }

    public virtual void ShowOutPrepareEvent()
    {

    }

    public virtual bool CanTouchEvent()
    {
        return true;
    }

    public virtual void ShowTextEndEvent()
    {

    }

    /// <summary>
    /// Called when more texts remain. Example with texts at leftup, leftup, rightdown: dismissing
    /// text 0 swaps text 1 in place and goes straight to ShowIn. Dismissing text 1 blocks touch and
    /// plays the show-out at leftup, and that animation's callback moves to index 2 and
    /// ShowInPrepare.
    /// </summary>
    public virtual void NPCTextTouchFinish()
    {
        int nextIndex = _playTextIndex + 1;
        GuideTextConfig nextData = GetTextData(nextIndex);
        string nextLocation = nextData.Location;

        GuideTextConfig data = GetTextData(_playTextIndex);
        string location = data.Location;
        if (nextLocation.Equals(location) == false)
        {
            // Touch stays blocked during the show-out; the animation callback sets it back to
            // Normal.
            Global.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Block);
            PlayShowOutAnimation(location, false);
        }
        else
        {
            this._playTextIndex = this._playTextIndex + 1;
            ReloadNpcMainView();
            TextStatus = NPCGuideStepStatus.ShowIn;
        }
    }

    /// <summary>
    /// Ending the typing moves to ShowTextEnd, where the next mask touch advances the dialogue.
    /// </summary>
    public virtual void NPCTextAnimationFinish()
    {
        if (_typingEffect != null)
        {
            _typingEffect = null;
        }
        TextStatus = NPCGuideStepStatus.ShowTextEnd;
    }

    /// <summary>
    /// For the last text, plays the show-out with end set, so the callback switches to ShowOut and
    /// the next frame's ShowOutEvent completes the step.
    /// </summary>
    public virtual void NPCTextFinishAndComplete()
    {
        GuideTextConfig data = GetTextData(_playTextIndex);
        string location = data.Location;
        PlayShowOutAnimation(location, true);
    }

    public virtual void NPCTextShowOutAnimationComplete()
    {
        TextStatus = NPCGuideStepStatus.ShowOut;
    }

    /// <summary>
    /// Ignored when there is no dialogue or this step is not the one being guided. A touch during
    /// typing cancels it and shows the full text; a touch after the text has ended moves the
    /// dialogue on.
    /// </summary>
    private void TouchGuideLayerMaskEvent()
    {
        if (_textStatus == NPCGuideStepStatus.None)
            return;

        bool isGuidingStep = IsGuidingStep();
        if (isGuidingStep == false)
            return;

        if (_textStatus == NPCGuideStepStatus.ShowText)
        {
            if (_typingEffect != null)
            {
                _typingEffect.Cancel();
                GuideTextConfig data = GetTextData(_playTextIndex);
                string text = data.Text;
                string location = data.Location;
                if (Global.Instance.HadGuideLayer())
                {
                    Global.Instance.GuideLayer.ReloadNPCDialogText(text, location);
                }
                NPCTextAnimationFinish();
            }
        }
        else if(_textStatus == NPCGuideStepStatus.ShowTextEnd)
        {
            bool canTouchEvent = CanTouchEvent();
            if(canTouchEvent)
            {
                if (_hadTexts)
                {
                    // Example with 3 texts: touches at indexes 0 and 1 go to NPCTextTouchFinish,
                    // and a touch at index 2 finishes the dialogue.
                    if (_playTextIndex >= _textList.Count - 1)
                    {
                        NPCTextFinishAndComplete();
                    }
                    else
                    {
                        NPCTextTouchFinish();
                    }
                }
                else
                {
                    StepComplete();
                }
            }
        }
    }

    public void RestNPCAnimationView()
    {
        GuideTextConfig data = GetTextData(_playTextIndex);
        string location = data.Location;
        Global.Instance.GuideLayer.NPCDialogAnimationPrepare(location);
    }

    public void PlayNPCAnimation()
    {
        GuideUI.GuideNodeLayer guideNodeLayer = Global.Instance.GuideLayer;
        // When the show-in animation completes, its callback sets ShowText, which restores normal
        // touch.
        guideNodeLayer.PlayShowInAnimation(() => TextStatus = NPCGuideStepStatus.ShowText);
    }

    public void PlayShowOutAnimation(string location, bool end)
    {
        TextStatus = NPCGuideStepStatus.ShowOutPrepare;
        GuideUI.GuideNodeLayer guideNodeLayer = Global.Instance.GuideLayer;
        // With end set, the callback switches to ShowOut; otherwise it advances the index and sets
        // ShowInPrepare, restarting the cycle on the next frame. Both paths restore touch and
        // prepare the dialog animation for the location just shown out.
        guideNodeLayer.PlayShowOutAnimation(location, () =>
        {
            if (end)
            {
                NPCTextShowOutAnimationComplete();
            }
            else
            {
                this._playTextIndex = this._playTextIndex + 1;
                TextStatus = NPCGuideStepStatus.ShowInPrepare;
            }
            Global.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
            Global.Instance.GuideLayer.NPCDialogAnimationPrepare(location);
        });
    }

    /// <summary>
    /// An explicit gesture type overrides the config's. The config flags choose whether gestures,
    /// effect and pointing animation are shown, and the three objects are passed on to the guide
    /// layer's PointToTarget.
    /// </summary>
    public void SetGestures(GObject targetObj, GObject areaObj, GObject bgAreaObj, string gesturesTypeString = null)
    {
        if (gesturesTypeString == null)
        {
            gesturesTypeString = Config.GesturesTypeString;
        }
        bool hadGestures = Config.HadGestures;
        bool hadEffect = Config.HadEffect;
        bool hadAni = Config.HadAni;

        Global.Instance.GuideLayer.PlayGesturesNode(gesturesTypeString, hadGestures, hadEffect);
        Global.Instance.GuideLayer.PointToTarget(targetObj, areaObj, bgAreaObj, hadAni);
    }

    private void SetNpcDialogArrowVisible(bool hideArrow)
    {
        GuideUI.NpcDialogNode node = Global.Instance.GuideLayer.GetNpcDialogNode();
        node.npcTextNode.tipsLabel.visible = !hideArrow;
    }

    public void SetGesturesMoveAnimation(GObject targetObj)
    {
        Global.Instance.GuideLayer.RunMoveAnimation(targetObj);
    }

    public void PlayGesturesAnimation()
    {
    
    }
}
