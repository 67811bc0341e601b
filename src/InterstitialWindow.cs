/*
 * Plays a full-screen reward announcement for a gold-plate, money or prop reward, and closes
 * itself when the show animation ends. The gourmet constructor derives the type from config.type,
 * and hiding claims that gourmet's reward through mainData using the by-ads flag. The app cannot
 * quit while the window is open. Timeline hooks mark the window as shown at "standby" and fade the
 * modal layer out at "endHook".
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;

public class InterstitialWindow : PopupWindow<InterstitialUI.InterstitialMainNode>
{
    BaseUISource _uiSource;
    InterstitialType _UIType;
    GourmetConfig _config;
    InterstitialUI.InterstitialNode _contentNode;
    bool _byAds;
    public InterstitialWindow(GourmetConfig config, bool byAds)
    {
        ReloadUI();
        _config = config;
        // Only "reward" maps to GoldPlate, and every other type maps to Money.
        if (config.type == "reward")
        {
            _UIType = InterstitialType.GoldPlate;
        }
        else 
        {
            _UIType = InterstitialType.Money;
        }

        _byAds = byAds;
    }

    /// <summary>
    /// Leaves _config unset. DoHideAnimation reads _config only when the type is not PalyAdProp.
    /// </summary>
    public InterstitialWindow(InterstitialType type)
    {
        ReloadUI();
        _UIType = type;
    }

    void ReloadUI()
    {
        _uiSource = new BaseUISource(true, "InterstitialUI");
        AddUISource(_uiSource);

        PackageName = "InterstitialUI";
        ResourceName = "InterstitialMainNode";

        // Blocks quitting the app while the announcement plays.
        CanAppQuit = false;
        ProhibitAppQuit = true;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void DoShowAnimation()
    {
        // CloseBtnEvent is the completion callback, so the window closes as soon as showAni
        // finishes, without any tap.
        _mainNode.mainNode.showAni.Play(CloseBtnEvent);
    }

    protected override void DoHideAnimation()
    {
        // The reward is claimed during hide, after the animation has played.
        if (_UIType != InterstitialType.PalyAdProp)
        {
            SingletonData<PopupManager>.Instance.NewGetGourmetId = _config.id;
            EducationUI.EducationNode.Instance.mainData.claimGourmetReward(_config, _byAds);
        }

        CloseAndDispose();
    }

    void StandbyHook()
    {
        // OnShown fires from the timeline's standby hook instead of at the end of the animation.
        OnShown();
    }

    void EndHook()
    {
        GRoot.inst.modalLayer.TweenFade(0f, 0.16666667f);
    }

    protected override void OnInit()
    {
        base.OnInit();
        _contentNode = _mainNode.mainNode;
        _contentNode.aniStatus.selectedIndex = 1;

        // Batching is rebuilt every frame while the animated content moves.
        _contentNode.showAni.invalidateBatchingEveryFrame = true;
        _contentNode.showAni.SetHook("standby", StandbyHook);
        _contentNode.showAni.SetHook("endHook", EndHook);
        if (_UIType == InterstitialType.GoldPlate)
        {
            _contentNode.status.selectedPage = "goldPlate";
            // The count uses the same by-ads flag that the claim in DoHideAnimation uses.
            var count = EducationUI.EducationNode.Instance.mainData.claimGourmetRewardFoodCount(_config, _byAds);
            _contentNode.goldPlateNode.countLabel.text = string.Format(Common.LocalizedStringForKey("x{0}"), count);
            _contentNode.goldPlateNode.visible = true;
            _contentNode.gourmentIcon.visible = true;
            _contentNode.moneyNode.visible = false;
            _contentNode.speedUpNode.visible = false;
            _contentNode.gourmentIcon.visible = true;
            _contentNode.waiterIconNode.visible = false;
            _contentNode.waiterLabel.visible = false;
        }
        else if (_UIType == InterstitialType.Money)
        {
            _contentNode.status.selectedPage = "money";
            // The ads or no-ads fields are picked by _byAds: adsMultiple 3 with adsDuration 60
            // gives "x3 for 60 second!!!".
            var multiple = _byAds ? _config.adsMultiple : _config.noAdsMultiple;
            var duration = _byAds ? _config.adsDuration : _config.noAdsDuration;
            _contentNode.moneyNode.titleLabel.text = string.Format(Common.LocalizedStringForKey("x{0} for {1} second!!!"), (int)multiple, (int)duration);
            _contentNode.gourmentIcon.visible = true;
            _contentNode.goldPlateNode.visible = false;
            _contentNode.moneyNode.visible = true;
            _contentNode.speedUpNode.visible = false;
            _contentNode.gourmentIcon.visible = true;
            _contentNode.waiterIconNode.visible = false;
            _contentNode.waiterLabel.visible = false;
        }
        else
        {
            // Any type other than GoldPlate or Money shows the prop page with the waiter icon.
            _contentNode.status.selectedPage = "prop";
            _contentNode.gourmentIcon.visible = false;
            _contentNode.goldPlateNode.visible = false;
            _contentNode.moneyNode.visible = false;
            _contentNode.speedUpNode.visible = true;
            _contentNode.gourmentIcon.visible = false;
            _contentNode.waiterIconNode.visible = true;
            _contentNode.waiterLabel.visible = true;
        }
    }
}
