/*
 * Shows the level-up reward popup. OnInit has the node load the level and claim its reward.
 * Resource UI reloading is switched off in the constructor and back on in CloseBtnEvent, which
 * then plays the gem and gold animations for whatever was granted.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;

public class LevelUpWindow : PopupWindow<LevelUpUI.LevelUpMainNode>
{
    BaseUISource  _uiSource;
    int _level;
    bool _playAni;
    public LevelUpWindow(int level, bool playAni = true)
    {
        _uiSource = new BaseUISource(true, "LevelUpUI");
        AddUISource(_uiSource);

        PackageName = "LevelUpUI";
        ResourceName = "LevelUpMainNode";

        PopupWindowSFX = "MergeFoodPopupWindow";

        _level = level;
        _playAni = playAni;
        windowAniType = WindowAniType.Normal;
        // Gem and gold resource reloads stay paused until CloseBtnEvent turns them back on.
        EducationUI.EducationNode.Instance.StopReloadResourceGemUI = true;
        EducationUI.EducationNode.Instance.StopReloadResourceGoldUI = true;
    }


    protected override void DoShowAnimation()
    {
        // Without playAni the base animation runs. Otherwise OnShown fires at once and the node's
        // own animation and the popup sound play.
        if(!_playAni)
        {
            base.DoShowAnimation();
            return;
        }
        OnShown();
        _mainNode.aniStatus.selectedIndex = 1;
        _mainNode.PlayAni();
        GameSoundManager.playSFX(PopupWindowSFX);
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.OnInit();
        _mainNode.reload(_level, _playAni);
        // The reward is claimed when the window is built, not when it is closed.
        _mainNode.claimReward();
    }

    public override void CloseBtnEvent()
    {
        EducationUI.EducationNode.Instance.StopReloadResourceGemUI = false;
        EducationUI.EducationNode.Instance.StopReloadResourceGoldUI = false;
        // Each bar animation runs only when the reward included that resource.
        if (_mainNode.existGem)
        {
            EducationUI.EducationNode.Instance.runGemAnimation();
        }

        if (_mainNode.existGold)
        {
            EducationUI.EducationNode.Instance.runGoldAnimation();
        }

        TapticEngine.TriggerError();
        base.CloseBtnEvent();
    }
}
