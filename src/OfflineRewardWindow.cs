/*
 * Shows the offline gold earned and lets the player collect it at a base, ad or gem multiplier.
 * Each path ends in CloseBtnEvent, which grants addGold times _rate, clears the pending offline
 * gold and key, and plays the gold animation. The ad button starts a video, and its result
 * notification sets the ad rate only when the ad completed but closes either way. The gem button
 * spends the first cost entry and applies the gem rate.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class OfflineRewardWindow : PopupWindow<OfflineRewardUI.OfflineRewardMainNode>
{
    private BaseUISource _uiSource;
    private double _addGold;
    private int _resourceGoldKey;
    private ObjectKeyCount _costKeyCount;
    private ButtonUI.TripleUPButton _tripleBtn;
    private ButtonUI.DoubleUpButton _doubleBtn;

    private float _rate;
    public OfflineRewardWindow(double addGold, int resourceGoldKey)
    {
        this._uiSource = new BaseUISource(true, "OfflineRewardUI");
        base.AddUISource(this._uiSource);
        this.PackageName = "OfflineRewardUI";
        this.ResourceName = "OfflineRewardMainNode";
        this._addGold = addGold;
        this._resourceGoldKey = resourceGoldKey;
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("PlayRewardAdResult", this, null);
        NotificationCenter.Default.RemoveRegister("AgainRequestRewardSuccess", this, null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        this._mainNode.mainNode.countLabel.text = string.Format(Common.LocalizedStringForKey("$ {0}", true), this._addGold.toMPString());
        this._tripleBtn = this._mainNode.mainNode.tripleBtn as ButtonUI.TripleUPButton;
        this._doubleBtn = this._mainNode.mainNode.doubleBtn as ButtonUI.DoubleUpButton;
        this._doubleBtn.onClick.Add(this.adBtnEvent);
        this._tripleBtn.onClick.Add(this.costGemEvent);
        this._mainNode.mainNode.vipNode.onClick.Add(this.vipBtnEvent);

        bool hasBoost = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("subscription", null, false);

        // The subscription offer shows only when the subscription system is unlocked and no
        // subscription is active.
        this._mainNode.mainNode.vipNode.visible = hasBoost 
            && !EducationUI.EducationNode.Instance.mainData.subscriptionIsActive;

        // OfflineRate is a fraction shown as a whole percent, cut down by the int cast: 0.255
        // gives 25.
        this._mainNode.mainNode.vipNode.vipLabel.text = string.Format(Common.LocalizedStringForKey(
                            "offline +{0}% offline earnings!", true), (int)(EducationUI.EducationNode.Instance.mainData.subscriptionConfig.OfflineRate * 100f));

        // Only the first entry of costList is used, for both the label and the gem check.
        this._costKeyCount = DataHandler<OfflineDataHandler>.Instance.offlineConfig.costList[0];
        this.ReloadCostGemView();
        this.ReloadAdBtnStatus();
        NotificationCenter.Default.Register("PlayRewardAdResult", this, this.PlayAdResult);
        // When a repeat request succeeds, the video ad is shown again through the same handler as
        // the ad button.
        NotificationCenter.Default.Register("AgainRequestRewardSuccess", this, (msg) =>
        {
            this.adBtnEvent();
        });
        // Base multiplier: the ad and gem paths overwrite it before closing, so closing without
        // either grants addGold unchanged.
        this._rate = 1;
    }
    private void ReloadAdBtnStatus(NotificationMessage msg = null)
    {
        this._doubleBtn.touchable = true;
        this._doubleBtn.status.selectedIndex = 0;
    }
    private void PlayAdResult(NotificationMessage msg)
    {
        bool isAdPlayCompleted = msg.UserInfo.toBool();
        if (isAdPlayCompleted)
        {
            // An incomplete ad leaves _rate as it was, yet the window still closes below and
            // grants gold at that rate.
            this._rate = DataHandler<OfflineDataHandler>.Instance.offlineConfig.adsRate;
        }
        this.ReloadAdBtnStatus();
        this.CloseBtnEvent();
    }
    private void ReloadCostGemView()
    {
        this._tripleBtn.countLabel.text = this._costKeyCount.Count.ToString();
    }
    private void adBtnEvent()
    {
        RewardAdsManager.Instance.ShowVideoAd();
    }
    private void costGemEvent()
    {
        // Without enough gems, the notice is shown and the window stays open with _rate unchanged.
        if (!EducationUI.EducationNode.Instance.mainData.checkGemEnough(this._costKeyCount.Count))
        {
            EducationUI.EducationNode.Instance.ShowNoticeInformationNode(ServerErrorCode.GEM_NOT_ENOUGH);
            return;
        }
        EducationUI.EducationNode.Instance.mainData.costGem(this._costKeyCount.Count);
        this._rate = DataHandler<OfflineDataHandler>.Instance.offlineConfig.gemRate;
        this.CloseBtnEvent();
    }

    private void vipBtnEvent()
    {
        BoostWindow window = new BoostWindow();
        PopupManager.Instance.ShowWindow(window);
    }

    public override void CloseBtnEvent()
    {
        // Example: addGold 1000 with _rate 2 adds 2000 gold. The handler's pending gold and key
        // are then zeroed, so the reward is cleared once it is granted.
        EducationUI.EducationNode.Instance.mainData.addGold(this._addGold * this._rate, this._resourceGoldKey, false);
        DataHandler<OfflineDataHandler>.Instance.offlineAddGold = 0;
        DataHandler<OfflineDataHandler>.Instance.resourceGoldKey = 0;
        EducationUI.EducationNode.Instance.runGoldAnimation();
        TapticEngine.TriggerError();
        base.CloseBtnEvent();
    }
}
