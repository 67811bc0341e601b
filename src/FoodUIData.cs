/*
 * Builds display and purchase values for one food id against the shared EducationData. The
 * constructor fixes the name, popularity and gem cost. updateValue must be called again whenever
 * gold or gem totals change, because it recomputes the gold price and the can-buy flags. The
 * unlock and ad-related properties query mainData live on each read.
 */
#region
using UnityEngine;
using EducationUI;
#endregion

public class FoodUIData
{
    /// <summary>
    /// A float, so id / MaxId divides as floats: id 30 gives 0.5, times 100 is 50. Integer division
    /// would give 0.
    /// </summary>
    private const float MaxId = 60;
    private EducationData mainData;
    private int id;

    public string idString;
    public string name;

    public double popularityValue;
    public double priceValue;

    public double price;
    public string priceString;

    public double gem;
    public string gemString;

    public bool isShowGemBuy
    {
        get
        {
            return DataHandler<AdsDataHandler>.Instance.CheckShowGemBuy(id, mainData.currentMaxId);
        }
    }

    public bool isShowAdBuy
    {
        get
        {
            return DataHandler<AdsDataHandler>.Instance.CheckShowAdBuy(id, mainData.currentMaxId);
        }
    }

    public bool isUnlock
    {
        get
        {
            // A food is unlocked once its id is at most the highest id reached, e.g. id 8 with
            // currentMaxId 10.
            return id <= mainData.currentMaxId;
        }
    }

    public bool isShowGold;
    public bool canGoldBuy;
    public bool canGemBuy;
    public string lockString
    {
        get
        {
            if (isUnlock)
            {
                return mainData.getUnlockLimitBuyId(id).ToString();
            }
            return Common.LocalizedStringForKey("?", true);
        }
    }
    public ObjectConfig objectConfig;

    public FoodUIData(int foodId, EducationData mainData)
    {
        this.mainData = mainData;
        id = foodId;
        idString = foodId.ToString();
        popularityValue = id / MaxId * 100;
        // The key follows the current event's food prefix, so id 7 looks up "food7" in the main
        // event and config.Key + "food7" in other events.
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(mainData.currentEventData.foodKey + id);
        name = Common.LocalizedStringForKey(objectConfig.Title, true);
        gem = mainData.getFoodCostGem(id);
        gemString = gem.ToString();
    }

    public void updateValue()
    { 
        var totalGold = mainData.getTotalGold;
        var totalGem = mainData.getTotalGem;
        price = mainData.getFoodCost(id);
        canGoldBuy = price <= totalGold;
        canGemBuy = gem <= totalGem;
        // Gold buying is shown only up to currentLimitBuyId, which can differ from the unlock
        // bound used by isUnlock.
        isShowGold = mainData.currentLimitBuyId >= id;
        priceString = string.Format(EducationNode.GoldShowString, price.toMPString());
        priceValue = id / MaxId * 100;
    }
}
