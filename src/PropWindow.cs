/*
 * Popup that sells a speedup for gems or for a rewarded ad, with the progress bar animated after
 * each purchase. A gem tap spends the cost from the first speedup config entry, or nothing once
 * while guide step 3 is active, and opens the shop when gems are short. An ad tap asks
 * RewardAdsManager for a video whose result arrives through the PlayRewardAdResult notification. A
 * TimerManager callback keeps the time label and the bar current except while the bar animation
 * runs. Notification and timer registrations made in OnInit are removed in Dispose.
 */
using UnityEngine;
using FairyGUI;
using ButtonUI;
using PropUI;
using EducationUI;
using GameLib.NotificationCenter;

public class PropWindow : PopupWindow<PropMainNode>
{
    private BaseUISource _uiSource;
    private GemCostButton _gemCostBtn;
    private AdButton2 _adButton;
    private ObjectKeyCount _costKeyCount;
    private DateTimeFormatter _dateTimeFormatter;
    /// <summary>
    /// True only when OnInit finds guide id 3 running; the first gem tap consumes it.
    /// </summary>
    private bool _freeGem;
    /// <summary>
    /// Set while the bar tween runs so RefreshTime does not overwrite the animated bar value.
    /// </summary>
    private bool _playAni;

    public PropWindow()
    {
        this._uiSource = new BaseUISource(true, new string[] { "PropUI" });
        this.AddUISource(this._uiSource);
        this.PackageName = "PropUI";
        this.ResourceName = "PropMainNode";
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();

        NotificationCenter.Default.RemoveRegister("PlayRewardAdResult", this);
        NotificationCenter.Default.RemoveRegister("AgainRequestRewardSuccess", this);

        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;
        // Removed with the same method group that OnInit registered.
        SingletonData<TimerManager>.Instance.Remove(this.RefreshTime);

        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        _freeGem = false;
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding && DataHandler<GuideDataHandler>.Instance.CurrentGuideData.GuideConfig.Id == 3)
        {
            _freeGem = true;
        }

        this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Minute, DateTimeFormatType.Clock, 2);

        this._gemCostBtn = this._mainNode.mainNode.gemBtn as GemCostButton;
        this._gemCostBtn.onClick.Add(GemCostEvent);

        this._adButton = this._mainNode.mainNode.adBtn as AdButton2;
        this._adButton.onClick.Add(AdBtnEvent);

        // Only the first entry of costList prices the gem button.
        this._costKeyCount = DataHandler<SpeedupDataHandler>.Instance.speedupConfig.costList[0];

        this.ReloadCostGemView();
        this.ReloadAdBtnStatus();

        _mainNode.mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("Waiter speed X2 increased by {0} seconds!"), DataHandler<SpeedupDataHandler>.Instance.speedupConfig.interval);

        NotificationCenter.Default.Register("PlayRewardAdResult", this, PlayAdResult);
        // A successful retry of the reward request shows the video ad again through AdBtnEvent.
        NotificationCenter.Default.Register("AgainRequestRewardSuccess", this, (NotificationMessage msg) => {
            AdBtnEvent();
        });


        SingletonData<TimerManager>.Instance.Add(1, -1, this.RefreshTime);
        // Called once immediately so the labels are filled before the first timer tick.
        RefreshTime();
    }

    private void RefreshTime(object param = null)
    {
        // The int cast drops any fraction, e.g. 59.9 is formatted as 59.
        float leftTime = EducationNode.Instance.mainData.speedupDelay;
        _mainNode.mainNode.timeLabel.text = _dateTimeFormatter.GetFormatString((int)leftTime);

        if (!this._playAni)
        {
            this._mainNode.mainNode.actionBar.value = EducationNode.Instance.mainData.speedDelayValue;
        }
    }

    /// <summary>
    /// Shows the gem count, then replaces it with the localized "Free" text while the free use is
    /// still pending.
    /// </summary>
    private void ReloadCostGemView()
    {
        this._gemCostBtn.text = this._costKeyCount.Count.ToString();
        if (this._freeGem)
        {
            this._gemCostBtn.text = Common.LocalizedStringForKey("Free");
        }
    }

    /// <summary>
    /// Without a free use, short gems open the shop and return with no speedup; otherwise the cost
    /// is spent. A free use only clears the flag, so the label reverts to the price and the next
    /// tap charges. Both paths then add the speedup, animate the bar, queue an interstitial option
    /// and notify the guide.
    /// </summary>
    private void GemCostEvent()
    {
        EducationData educationData = EducationNode.Instance.mainData;
        if (!this._freeGem)
        {
            if (!educationData.checkGemEnough(this._costKeyCount.Count))
            {
                EducationNode.Instance.shopProductEvent();
                return;
            }
            else
            {
                educationData.costGem(this._costKeyCount.Count);
            }
        }
        else
        {
            _freeGem = false;
        }

        educationData.addSpeedup();
        ReloadCostGemView();
        PlayAddSpeedDelayValueAni();

        SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.InterstitialProp);
        GuideDataHandler.PostNotification("PropWindowTapGemNotification",null,null);
    }

    private void AdBtnEvent()
    {
        SingletonData<RewardAdsManager>.Instance.ShowVideoAd();
    }

    /// <summary>
    /// Always returns the ad button to touchable, state 0, whatever the message holds.
    /// </summary>
    private void ReloadAdBtnStatus(NotificationMessage msg = null)
    {
        this._adButton.touchable = true;
        this._adButton.status.selectedIndex = 0;
    }

    /// <summary>
    /// UserInfo becomes false when it cannot be converted; only true grants the speedup and queues
    /// the interstitial, but the bar animation runs either way.
    /// </summary>
    private void PlayAdResult(NotificationMessage msg)
    {
        bool result = ObjectConvert.toBool(msg.UserInfo, false);
        if (result)
        {
            EducationNode.Instance.mainData.addSpeedup();
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.InterstitialProp);
        }
        ReloadAdBtnStatus();
        PlayAddSpeedDelayValueAni();
    }

    /// <summary>
    /// Ignored while a tween runs; the target is capped at 100, e.g. a value of 130 tweens to 100
    /// over 0.3 s before the flag clears.
    /// </summary>
    private void PlayAddSpeedDelayValueAni()
    {
        if (this._playAni) return;
        this._playAni = true;
        float time = 0.3f;
        double result = Mathd.Min(EducationNode.Instance.mainData.speedDelayValue, 100);
        _mainNode.mainNode.actionBar.TweenValue(result, time).OnComplete((tweener) => { this._playAni = false; });
    }

}
