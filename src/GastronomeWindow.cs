/*
 * Shows details for either a chef or a gourmet, depending on which constructor is used. The chef
 * view shows a dish rate, and the gourmet view offers a free claim or a rewarded video for a
 * larger reward. OnInit fills the chosen view and registers for the ad-result, ad-closed and
 * re-request notifications, which Dispose removes. A gourmet claim sets PopupManager fields and
 * queues an Interstitial popup before the window closes. With a target node, or when opened by a
 * gourmet, show and hide fly the icon between the target and the window.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;

public class GastronomeWindow : PopupWindow<GastronomeInfoUI.GastronomeMainNode>
{
	BaseUISource _uiSource;
	ChefData _data;
	/// <summary>
	/// Chooses which view OnInit builds, and whether the ad notifications are acted on.
	/// </summary>
	ChefUIType _UIType;
	ButtonUI.GastronomeButton _iconNode;
	GourmetConfig _config;
	DateTimeFormatter _dateTimeFormatter;
	ButtonUI.GastronomeHireButton _adsBtn;
	ButtonUI.GetButton _getBtn;
	CommonUI.GastronomeRewardNode _rewardNode;
    GObject _targetNode;
    /// <summary>
    /// Set when the window is opened by a gourmet; close then looks up the target node at that
    /// moment.
    /// </summary>
    bool _byGourmet;
    /// <summary>
    /// Set once a reward is claimed, so that hiding uses the base animation instead of flying the
    /// icon back.
    /// </summary>
    bool _hasGetReward;
    public GastronomeWindow (ChefData data, GObject targetNode = null)
	{
        _targetNode = targetNode;
        _data = data;
		_UIType = ChefUIType.Chef;
		ReloadUI ();
	}

	/// <summary>
	/// When opened by a gourmet without a target, the gourmet's stay status is recorded right away.
	/// </summary>
	public GastronomeWindow (GourmetConfig config, GObject targetNode = null, bool byGourmet = false)
	{
        _targetNode = targetNode;
        _config = config;
		_UIType = ChefUIType.Gourmet;
        _byGourmet = byGourmet;

        if (targetNode == null && byGourmet)
        {
            EducationUI.EducationNode.Instance.mainData.setGourmetStayStatus(config);
        }
		ReloadUI ();
	}

	void ReloadUI ()
	{
		_uiSource = new BaseUISource (true, "GastronomeInfoUI");
		AddUISource (_uiSource);
		
		PackageName = "GastronomeInfoUI";
		ResourceName = "GastronomeMainNode";
        // A byGourmet window without a target still gets the Small type, and CloseBtnEvent
        // supplies its target before the hide runs.
        if(_targetNode != null || _byGourmet)
        {
            windowAniType = WindowAniType.Small;
        }
        else
        {
            windowAniType = WindowAniType.Normal;
        }
    }

    /// <summary>
    /// Falls back to the base animation when the target or its parent is gone.
    /// </summary>
    protected override void SmallShowAnimation(TweenCallback callback)
    {
        if (_targetNode == null || _targetNode.isDisposed)
        {
            base.SmallShowAnimation(callback);
            return;
        }
        if (_targetNode.parent == null || _targetNode.parent.isDisposed)
        {
            base.SmallShowAnimation(callback);
            return;
        }
        GRoot.inst.modalLayer.alpha = 0f;
        _targetNode.visible = false;
        var targetMode = _targetNode;
        var point = targetMode.parent.TransformPoint(targetMode.xy, _mainNode);
        if (!targetMode.pivotAsAnchor)
        {
            // The offset uses both pivots: a 100x80 target with pivots 0.5 and 0.5 adds (50, 40).
            point += new Vector2(targetMode.width * targetMode.pivotX, targetMode.height * targetMode.pivotY);
        }
        // Here the whole icon button moves; it starts at the target and tweens back to its
        // laid-out position.
        var toPoint = _iconNode.xy;
        _iconNode.xy = point;
        _iconNode.TweenMove(toPoint, 0.23333333f).SetEase(EaseType.QuartOut).OnUpdate(delegate (GTweener tweener)
        {
            InvalidateBatchingState();
        });
        // The background fades in after a short delay, while the icon is already moving.
        GRoot.inst.modalLayer.TweenFade(BackgroundAlpha, 0.13333334f).SetDelay(0.16666667f).SetEase(EaseType.QuartOut);
        _mainNode.showInAni.Play(delegate ()
        {
            callback();
        });
    }

    protected override void SmallDoHideAnimation()
    {
        // After a claim the icon does not fly back, and the base hide runs instead.
        if (_targetNode == null || _targetNode.isDisposed || _hasGetReward)
        {
            base.SmallDoHideAnimation();
            return;
        }
        if (_targetNode.parent == null || _targetNode.parent.isDisposed)
        {
            base.SmallDoHideAnimation();
            return;
        }
        GRoot.inst.modalLayer.alpha = 0f;
        _mainNode.touchable = false;
        _mainNode.mainNode.visible = false;
        _mainNode.closeButton.visible = false;
        var targetMode = _targetNode;
        // The icon is scaled to the ratio of the target width to its own width; 60 against 120
        // gives 0.5.
        var scaleFacter = targetMode.actualWidth / _iconNode.actualWidth;
        var toPoint = targetMode.parent.TransformPoint(targetMode.xy, _mainNode);
        if (!targetMode.pivotAsAnchor)
        {
            toPoint += new Vector2(targetMode.width * targetMode.pivotX, targetMode.height * targetMode.pivotY);
        }

        _iconNode.TweenScale(new Vector2(scaleFacter, scaleFacter), 0.23333333f).SetEase(EaseType.QuartOut);
        // When the move completes, the target reappears and the window closes and disposes.
        _iconNode.TweenMove(toPoint, 0.23333333f).SetEase(EaseType.QuartOut).OnComplete(delegate (GTweener tweener)
        {
            _targetNode.visible = true;
            CloseAndDispose();
        });
    }

    /// <summary>
    /// Removes the three notifications registered in OnInit, which were registered with this as
    /// owner.
    /// </summary>
    public override void Dispose ()
	{
		_uiSource.RemovePackage ();
        _dateTimeFormatter.Dispose();

        NotificationCenter.Default.RemoveRegister("PlayRewardAdResult", this);
        NotificationCenter.Default.RemoveRegister("AgainRequestRewardSuccess", this);
        NotificationCenter.Default.RemoveRegister("PlayRewardAdOut", this);
        base.Dispose ();

	}

	protected override void OnInit ()
	{
		base.OnInit ();

		_adsBtn = _mainNode.mainNode.adsBtn as ButtonUI.GastronomeHireButton;
		_getBtn = _mainNode.mainNode.getBtn as ButtonUI.GetButton;
        _getBtn.onClick.Add(getBtnEvent);
        _adsBtn.onClick.Add (adBtnEvent);

        _rewardNode = _mainNode.mainNode.rewardIconNode as CommonUI.GastronomeRewardNode;
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter (DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

        var icon = _mainNode.iconNode as ButtonUI.GastronomeButton;
        _iconNode = icon;
		
		// Only one of the two views is built, chosen by the constructor used.
		if (_UIType == ChefUIType.Chef) 
		{
			ReloadChefView ();
		}
		else 
		{
			ReloadGourmetView ();
		}
        NotificationCenter.Default.Register("PlayRewardAdResult", this, PlayAdResult);
        NotificationCenter.Default.Register("PlayRewardAdOut", this, PlayAdOut);

        // A successful re-request plays the ad again, but only for gourmet windows.
        NotificationCenter.Default.Register("AgainRequestRewardSuccess", this, (GameLib.NotificationCenter.NotificationMessage msg) =>
        {
            if (_UIType != ChefUIType.Chef) 
            {
                adBtnEvent();
            }

        });
    }

    /// <summary>
    /// Re-enables the ad button and resets its status page. Chef windows have no ad flow.
    /// </summary>
    void ReloadBtnAdStatus(NotificationMessage msg = null)
    {
        if (_UIType == ChefUIType.Chef)
        {
            return;
        }
        _adsBtn.touchable = true;
        _adsBtn.status.selectedIndex = 0;
    }

    /// <summary>
    /// UserInfo is converted to bool: true records the gourmet as won by ads, queues the
    /// interstitial and closes; false makes the ad button usable again.
    /// </summary>
    void PlayAdResult(NotificationMessage msg)
    {
        if(_UIType == ChefUIType.Chef)
        {
            return;
        }

        var result = ObjectConvert.toBool(msg.UserInfo);
        if (result)
        {
            if (_config != null)
            {
                // Set before CloseBtnEvent so the hide animation skips the fly-back.
                _hasGetReward = true;
                SingletonData<PopupManager>.Instance.NewGetGourmetId = _config.id;
                SingletonData<PopupManager>.Instance.HasGetGourmetByAds = true;

                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.Interstitial);
            }
            CloseBtnEvent();
        }
        else
        {
            ReloadBtnAdStatus();
        }
    }

	void ReloadGourmetView ()
	{
		_iconNode.bgColorStatus.selectedPage = "red";
		_mainNode.mainNode.status.selectedPage = "gourmet";

        ReloadBtnAdStatus();

        // A "reward" gourmet pays gold plates and any other type pays a money multiplier.
        if (_config.type == "reward") 
		{
			_rewardNode.iconStatus.selectedPage = "goldPlate";
			_rewardNode.title.text = Common.LocalizedStringForKey ("gold Plate");
			// The second argument is the by-ads flag, as InterstitialWindow passes it. The true
			// amount goes on the ad button and the false amount on the reward node.
			var currentUnreDevelopmentCount = EducationUI.EducationNode.Instance.mainData.claimGourmetRewardFoodCount (_config, true);
			var currentDevelopmentCount = EducationUI.EducationNode.Instance.mainData.claimGourmetRewardFoodCount (_config, false);
			_rewardNode.countLabel.text = string.Format ("+{0}", currentDevelopmentCount);
			_adsBtn.title = string.Format ("{0} +{1}", Common.LocalizedStringForKey ("Get"), currentUnreDevelopmentCount);
		}
		else
		{
			_rewardNode.iconStatus.selectedPage = "money";
			_rewardNode.title.text = string.Format (Common.LocalizedStringForKey ("[color=#E44869]{0}[/color] Promotion"), 
				string.Format ("{0}{1}", (int)_config.adsDuration, ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS));
			// The reward node shows the no-ad multiplier and the button shows the ad multiplier;
			// an adsMultiple of 3.0 gives "Get x3".
			_rewardNode.countLabel.text = string.Format (Common.LocalizedStringForKey ("x{0}"), (int)(_config.noAdsMultiple));
			_adsBtn.title = string.Format ("{0} x{1}", Common.LocalizedStringForKey ("Get"), (int)(_config.adsMultiple));
		}

        // The title, description and icon come from the right-button data for this gourmet.
        var uiData = EducationUI.EducationNode.Instance.mainData.getRightButtonUIData (_config);
		ReloadUIData (uiData.objectConfig);
    }

	void ReloadChefView ()
	{
		_iconNode.bgColorStatus.selectedPage = "blue";
		_mainNode.mainNode.status.selectedPage = "chef";
		var chefUIData = EducationUI.EducationNode.Instance.mainData.getChefUIData (_data);
		_mainNode.mainNode.allDishesRaisedCountLabel.text = chefUIData.rateString;
		ReloadUIData (chefUIData.objectConfig);
	}

	/// <summary>
	/// Shared by both views: it sets the localized title and description and the icon URL.
	/// </summary>
	void ReloadUIData (ObjectConfig objectConfig) 
	{
		_mainNode.mainNode.titleNode.text = Common.LocalizedStringForKey (objectConfig.Title);
		_mainNode.mainNode.descLabel.text = Common.LocalizedStringForKey (objectConfig.Desc);
		_iconNode.iconNode.iconNode.url = objectConfig.FullUrl;
    }

    void adBtnEvent ()
	{
		// Window and background are hidden only when the video actually starts; PlayAdOut shows
		// them again and PlayAdResult decides the claim.
		var status = SingletonData<RewardAdsManager>.Instance.ShowVideoAd ();
		if (status) {
			EducationUI.EducationNode.Instance.mainData.setGourmetOverStatus ();
			this.visible = false;
			GRoot.inst.modalLayer.alpha = 0f;
		}
	}


	/// <summary>
	/// Free claim: it records the gourmet with HasGetGourmetByAds false and queues the interstitial
	/// before closing.
	/// </summary>
	void getBtnEvent ()
	{
        _hasGetReward = true;
        SingletonData<PopupManager>.Instance.NewGetGourmetId = _config.id;
        SingletonData<PopupManager>.Instance.HasGetGourmetByAds = false;

        SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.Interstitial);
        CloseBtnEvent();

        EducationUI.EducationNode.Instance.mainData.setGourmetOverStatus ();
	}

    /// <summary>
    /// Restores the window and the modal background that adBtnEvent hid.
    /// </summary>
    void PlayAdOut(NotificationMessage msg)
    {
        visible = true;
        GRoot.inst.modalLayer.alpha = BackgroundAlpha;
    }

    /// <summary>
    /// For gourmet-opened windows, the target is looked up at close time, so the hide flies to the
    /// current right-side button.
    /// </summary>
    public override void CloseBtnEvent()
    {
        if (_byGourmet)
        {
            _targetNode = EducationUI.EducationNode.Instance.GetRightButtonByGourmet();
        }
        base.CloseBtnEvent();
    }
}
