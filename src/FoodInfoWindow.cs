/*
 * Read-only food info popup reusing the AdUpgradeFoodMainNode layout: it opens on status page 1
 * and fills the upgrade-food slots with the given food's icon, name, level text and price and
 * popularity bars, then starts the looping effect animation. It adds its own UI package source and
 * removes it on Dispose.
 */
using AdUpgradeFoodUI;
using EducationUI;
using FairyGUI;
using Spine.Unity;
public class FoodInfoWindow: PopupWindow<AdUpgradeFoodMainNode>
{

    private BaseUISource _uiSource;
    private int _buyFoodId;

    public FoodInfoWindow(int foodId)            
    {
        _uiSource = new BaseUISource(true, "AdUpgradeFoodUI"); 
        AddUISource(_uiSource);
        PackageName = "AdUpgradeFoodUI";
        ResourceName = "AdUpgradeFoodMainNode";
        _buyFoodId = foodId;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Page 1 is the page AdUpgradeFoodWindow switches to after an upgrade, so only the
        // upgrade-food fields are filled here.
        _mainNode.status.selectedIndex = 1;
        FoodUIData upgradeFoodData = EducationNode.Instance.mainData.getFoodUIData(_buyFoodId);
        _mainNode.upgradeFoodIcon.url = upgradeFoodData.objectConfig.FullUrl;
        _mainNode.upgradeFoodNameLabel.text = upgradeFoodData.name;
        _mainNode.upgradeFoodLevelNode.levelLabel.text = upgradeFoodData.idString;
        _mainNode.priceNode.bar.value = upgradeFoodData.priceValue;
        _mainNode.popularityNode.bar.value = upgradeFoodData.popularityValue;
        SkeletonAnimation spine = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_411", 2f,
            _mainNode.foodEffectGraph);
        spine.setAnimation("ui2", true);
    }
}
