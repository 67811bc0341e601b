/*
 * Offers an upgrade of the food the player is buying. The constructor fixes the upgrade target
 * from the bought id and the player's current max id, and OnInit shows both foods, wires the gem
 * and ad buttons and registers two ad notifications. The upgrade is paid either with gems in
 * gemBtnEvent or by a rewarded video, whose outcome arrives as "PlayRewardAdResult" and is handled
 * by PlayAdResult. Both paths call UpgradeBuyFood, move the status controller to page 1 and set
 * _isPlayAd, which decides whether CloseBtnEvent falls back to buying the plain food. Dispose
 * removes both registrations made in OnInit.
 */
using AdUpgradeFoodUI;
using ButtonUI;
using EducationUI;
using FairyGUI;
using GameLib.NotificationCenter;
using Spine.Unity;
using UnityEngine;

public class AdUpgradeFoodWindow: PopupWindow<AdUpgradeFoodMainNode>
{

    /// <summary>
    /// Package source added in the constructor and released in Dispose through RemovePackage.
    /// </summary>
    private BaseUISource _uiSource;
    private int _buyFoodId;
    private int _upgradeId;
    private GemCostButton _gemBtn;
    private AdButton2 _adBtn;
    /// <summary>
    /// Set by PlayAdResult on any true ad result, and by gemBtnEvent only after a successful
    /// upgrade; while false, closing the window buys the original food instead.
    /// </summary>
    private bool _isPlayAd;

    public AdUpgradeFoodWindow(int foodId)            
    {
        _uiSource = new BaseUISource(true, "AdUpgradeFoodUI"); 
        AddUISource(_uiSource);
        PackageName = "AdUpgradeFoodUI";
        ResourceName = "AdUpgradeFoodMainNode";
        _buyFoodId = foodId;
        // Computed once here from the bought food and the player's current max id, so a later
        // change to currentMaxId does not change the offered upgrade.
        _upgradeId = DataHandler<AdsDataHandler>.Instance.GetUpgradeFoodId(foodId,
            EducationNode.Instance.mainData.currentMaxId);
        
        
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("PlayRewardAdResult", this, null);
        NotificationCenter.Default.RemoveRegister("AgainRequestRewardSuccess",this,null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The window starts on status page 0; both upgrade paths switch it to page 1, the page
        // FoodInfoWindow opens on.
        _mainNode.status.selectedIndex = 0 ;
        _gemBtn = _mainNode.gemBtn as GemCostButton;
        _adBtn = _mainNode.adBtn as AdButton2;
        _gemBtn.onClick.Add(gemBtnEvent);
        _adBtn.onClick.Add(adBtnEvent);
        ReloadAdsBtnStatus();
        ReloadGemBtnStatus();
        SkeletonAnimation spine = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_411", 2f,
            _mainNode.foodEffectGraph);
        spine.setAnimation("ui2", true);

        FoodUIData buyFoodData = EducationNode.Instance.mainData.getFoodUIData(_buyFoodId);
        FoodUIData upgradeFoodData = EducationNode.Instance.mainData.getFoodUIData(_upgradeId);
        //升级食物
        _mainNode.upgradeFoodIcon.url = upgradeFoodData.objectConfig.FullUrl;
        _mainNode.upgradeFoodNameLabel.text = upgradeFoodData.name;
        _mainNode.upgradeFoodLevelNode.levelLabel.text = upgradeFoodData.idString;
        _mainNode.priceNode.bar.value = upgradeFoodData.priceValue;
        _mainNode.popularityNode.bar.value = upgradeFoodData.popularityValue;

        //食物
        _mainNode.foodIcon.url = buyFoodData.objectConfig.FullUrl;
        _mainNode.foodNameLabel.text = buyFoodData.name;
        _mainNode.foodLevelNode.levelLabel.text = buyFoodData.idString;
        
        NotificationCenter.Default.Register("PlayRewardAdResult", this, PlayAdResult);
        // A successful re-request of a reward ad shows the video again by calling the same handler
        // as the ad button.
        NotificationCenter.Default.Register("AgainRequestRewardSuccess",this,(message) => adBtnEvent());
    }

    private void gemBtnEvent()
    {
        // The gem cost is the Count of UpgradeCostKeyCount, the same number shown on the gem
        // button and later deducted; if gems are short, the shop opens and nothing is bought.
        bool isGemEnough = EducationNode.Instance.mainData.checkGemEnough(DataHandler<AdsDataHandler>.Instance
            .UpgradeCostKeyCount.Count);
        if(!isGemEnough)
        {
            EducationNode.Instance.shopProductEvent();
            return;
        }
        ServerErrorCode errorCode = EducationNode.Instance.UpgradeBuyFood(_buyFoodId, _upgradeId);
        EducationNode.Instance.ShowNoticeInformationNode(errorCode);
        // On failure no gems are taken and the window stays on page 0, so closing still buys the
        // plain food.
        if (errorCode != ServerErrorCode.SUCCESS)
        {
            return;
        }
        // Gems are deducted only after UpgradeBuyFood has returned SUCCESS.
        EducationNode.Instance.mainData.costGem(DataHandler<AdsDataHandler>.Instance.UpgradeCostKeyCount.Count); 
        _isPlayAd = true;
        _mainNode.status.selectedIndex = 1;
    }

    private void adBtnEvent()
    {
        // Only starts the video; the result comes back later through the PlayRewardAdResult
        // notification registered in OnInit.
        SingletonData<RewardAdsManager>.Instance.ShowVideoAd();
    }

    private void PlayAdResult(NotificationMessage msg)
    {
        // UserInfo is read as a bool; a false result leaves the window untouched, so closing still
        // buys the plain food.
        bool result = ObjectConvert.toBool(msg.UserInfo);
        if (result)
        {
            // The flag is set before the upgrade call and whatever its error code, so closing
            // afterwards never buys the plain food too.
            _isPlayAd = true;
            ServerErrorCode errorCode = EducationNode.Instance.UpgradeBuyFood(_buyFoodId, _upgradeId);
            EducationNode.Instance.ShowNoticeInformationNode(errorCode);
            _mainNode.status.selectedIndex = 1;
        }
    }
    
    private void ReloadAdsBtnStatus(NotificationMessage msg = null)
    {
        // Puts the ad button back to a touchable, page-0 state whenever the window initialises.
        _adBtn.touchable = true;
        _adBtn.status.selectedIndex = 0;
    }

    private void ReloadGemBtnStatus()
    {
        _gemBtn.title = DataHandler<AdsDataHandler>.Instance.UpgradeCostKeyCount.Count.ToString();
    }

    public override void CloseBtnEvent()
    {
        // Closing without an upgrade still gives the player the food they chose, bought with
        // FoodSource.Buy; after an upgrade nothing is bought here.
        if(!_isPlayAd)
        {
            ServerErrorCode errorCode = EducationNode.Instance.buyFood(_buyFoodId, FoodSource.Buy);
            EducationNode.Instance.ShowNoticeInformationNode(errorCode);
        }
        base.CloseBtnEvent();
    }
}
