/*
 * Tracks two ad cooldowns, one for buying food and one for upgrading food, and decides which food
 * ids get gem, ad or upgrade buttons. Each cooldown is saved in the user data as an absolute
 * deadline on the NTPManger clock. Remaining time is the deadline minus the current time, and a
 * flag turns true once that reaches zero or less. Starting a cooldown clears the flag and saves a
 * new deadline. The flag only turns true again when UpdateRemainingTime runs at or after that
 * deadline. The button checks combine an unlock-system check, offsets from the property config and
 * these flags.
 */
using UnityEngine;

public delegate void OnChangeAdBuyFood();
public delegate void OnChangeAdUpgradeFood();
public sealed class AdsDataHandler : DataHandler<AdsDataHandler> {

    public event OnChangeAdBuyFood ChangeAdBuyFoodEvent;
    public event OnChangeAdUpgradeFood ChangeAdUpgradeFoodEvent;

    public AdsConfigRoot ConfigRoot { get; private set; }

    /// <summary>
    /// Deadlines stay 0 until user data loads, which makes the remaining time negative so the
    /// cooldown counts as over.
    /// </summary>
    private int _buyFoodTime = 0;
    private int _upgradeFoodTime = 0;
    /// <summary>
    /// Positive while waiting. For example, a deadline of 1300 at time 1000 gives 300.
    /// </summary>
    public int BuyFoodRemainingTime {
        get {
            return _buyFoodTime - NTPManger.Instance.time;
        }
    }
    public int UpgradeFoodRemainingTime {
        get {
            return _upgradeFoodTime - NTPManger.Instance.time;
        }
    }

    /// <summary>
    /// True means the buy-food cooldown is over and the ad button may show.
    /// </summary>
    private bool _buyFoodCountdown;
    public bool BuyFoodCountdown {
        get {
            return _buyFoodCountdown;
        }
        set {
            // The event fires only on a real change, so assigning the same value again notifies no
            // one.
            if (_buyFoodCountdown == value) {
                return;
            }
            _buyFoodCountdown = value;
            if (ChangeAdBuyFoodEvent != null)
                ChangeAdBuyFoodEvent();
        }
    }

    private bool _upgradeFoodCountdown;
    public bool UpgradeFoodCountdown {
        get {
            return _upgradeFoodCountdown;
        }
        set {
            if (_upgradeFoodCountdown == value) {
                return;
            }
            _upgradeFoodCountdown = value;
            if (ChangeAdUpgradeFoodEvent != null)
                ChangeAdUpgradeFoodEvent();
        }
    }

    private ObjectKeyCount _upgradeCostKeyCount;
    public ObjectKeyCount UpgradeCostKeyCount {
        get {
            // Built on first read, so ConfigRoot and the CostDataHandler config must both be
            // loaded before this is read; later cost reloads are not picked up.
            if (_upgradeCostKeyCount == null) {
                _upgradeCostKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(ConfigRoot.Config.UpgradeCostId);
            }
            return _upgradeCostKeyCount;
        }
    }


	protected override void OnInit() {
        _configRelativeURL = "ads.bytes";
        _tableName = "ads";
        isProtobuf = true;
        hasConfigExtraPrefix = true;
        hasTableExtraPrefix = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset) {
        base.OnLoadConfig(textAsset);

        ConfigRoot = AdsConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

	protected override void OnLoadUserData () {
		base.OnLoadUserData ();

        _buyFoodTime = DictionaryConvert.intValue(_userData, "buyFoodTime");
        _upgradeFoodTime = DictionaryConvert.intValue(_userData, "upgradeFoodTime");

        // A deadline that passed while the game was closed counts as over at once.
        BuyFoodCountdown = BuyFoodRemainingTime <= 0;
        UpgradeFoodCountdown = UpgradeFoodRemainingTime <= 0;

        UpdateRemainingTime();
    }

    public void BuyFoodTime() {
        BuyFoodCountdown = false;
        // At time 1000 with BuyFoodLimitTime 300 this stores 1300. Saving right away keeps the
        // deadline across restarts.
        _buyFoodTime = NTPManger.Instance.time + ConfigRoot.Config.BuyFoodLimitTime;
        _userData["buyFoodTime"] = _buyFoodTime;
        SaveUserData();
        UpdateRemainingTime();
    }
    public void ReloadBuyFoodTime() {
        // Setting the deadline to now lets UpdateRemainingTime below set the flag true again. If
        // the flag was already true, the event fires twice: once for false, then once for true.
        BuyFoodCountdown = false;
        _buyFoodTime = NTPManger.Instance.time;
        _userData["buyFoodTime"] = _buyFoodTime;
        SaveUserData();
        UpdateRemainingTime();
    }


    public void UpgradeFoodTime() {
        UpgradeFoodCountdown = false;
        _upgradeFoodTime = NTPManger.Instance.time + ConfigRoot.Config.UpgradeFoodLimitTime;
        _userData["upgradeFoodTime"] = _upgradeFoodTime;
        SaveUserData();
        UpdateRemainingTime();
    }

    public override void RemoveDelegate()
    {
        ChangeAdBuyFoodEvent = null;
        ChangeAdUpgradeFoodEvent = null;
    }

    /// <summary>
    /// Only moves flags from false to true; the methods that start a cooldown move them back to
    /// false.
    /// </summary>
    public void UpdateRemainingTime() {
        if (!BuyFoodCountdown && BuyFoodRemainingTime <= 0) {
            BuyFoodCountdown = true;
        }
        if (!UpgradeFoodCountdown && UpgradeFoodRemainingTime <= 0) {
            UpgradeFoodCountdown = true;
        }
    }

    public AdsPropertyConfig getPropertyConfig(int foodId) {
        var datas = ConfigRoot.Config.Property;
        // Food ids are 1-based, so id 1 reads entry 0. Lower ids use the first entry, and ids past
        // the end use the last one; id 50 with 20 entries reads entry 19.
        return datas[Mathf.Clamp(foodId - 1, 0, datas.Count - 1)];
    }

    #region Ads Gem 对按钮的显示验证


    /// <param name="foodId">购买食物id</param>
    /// <param name="currentMaxId">当前解锁最大食物id</param>
    public bool CheckShowGemBuy(int foodId, int currentMaxId) {
        bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("gemBuyFood");

        if (!isUnlocked) {
            return false;
        }

        // With currentMaxId 10, LimitGemBuyLevel1 3 and LimitGemBuyLevel2 4, gem buy shows only
        // for food 7 and food 6.
        int type0 = currentMaxId - ConfigRoot.Config.LimitGemBuyLevel1;
        int type1 = currentMaxId - ConfigRoot.Config.LimitGemBuyLevel2;

        return foodId == type0 || foodId == type1;
    }

    /// <param name="foodId">购买食物id</param>
    /// <param name="currentMaxId">当前解锁最大食物id</param>
    public bool CheckShowAdBuy(int foodId, int currentMaxId) {
        bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("adBuyFood");

        if (!isUnlocked) {
            return false;
        }

        AdsPropertyConfig config = getPropertyConfig(currentMaxId);

        // The offset comes from the entry for the highest unlocked food, not for foodId. With
        // currentMaxId 12 and LimitAdBuyLevel 2 the target is food 10, shown only while the
        // cooldown is over.
        int level = currentMaxId - config.LimitAdBuyLevel;
        return foodId == level && BuyFoodCountdown;
    }

    public int GetShowAdFoodId(int currentMaxId) {
        bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("adBuyFood");
        if (!isUnlocked) {
            return 0;
        }
        AdsPropertyConfig config = getPropertyConfig(currentMaxId);

        // Gives the same target as CheckShowAdBuy but ignores the cooldown. It returns 0 when
        // locked, and can also return 0 or less when the offset reaches currentMaxId.
        int level = currentMaxId - config.LimitAdBuyLevel;

        return level;
    }

    public bool CheckCanUpgradeFood(int id, int currentMaxId) {
        bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("adUpgradeFood");

        if (!isUnlocked) {
            return false;
        }

        var upgradeId = GetUpgradeFoodId(id, currentMaxId);
        // Targets at or below the current food are rejected, including results that the clamp
        // pulled down.
        if (upgradeId <= id) {
            return false;
        }

        return UpgradeFoodCountdown;
    }

    public int GetUpgradeFoodId(int foodId, int currentMaxId) {
        AdsPropertyConfig config = getPropertyConfig(currentMaxId);

        // Foods at or below currentMaxId minus LimitDiffLevel jump by UpgradeLevel2, the rest by
        // UpgradeLevel1. With currentMaxId 20, LimitDiffLevel 5, UpgradeLevel2 3 and UpgradeLevel1
        // 1, food 12 goes to 17 and food 18 goes to 19.
        int diffLevel = currentMaxId - config.LimitDiffLevel;
        int diffLevel2 = foodId;
        if (foodId <= diffLevel) {
            diffLevel2 = currentMaxId - config.UpgradeLevel2;
        } else {
            diffLevel2 = currentMaxId - config.UpgradeLevel1;
        }

        // An offset of 0 returns currentMaxId, and a large offset returns 1.
        diffLevel2 = Mathf.Clamp(diffLevel2, 1, currentMaxId);
        return diffLevel2;
    }
    #endregion

    public bool GetCanShowAdFree(int currentMaxId) {

        int maxId = DataHandler<FoodDataHandler>.Instance.ConfigRoot.MaxId;
        // CheckShowAdBuy matches at most one id, so this is true only when that id lies in
        // 1..MaxId, the system is unlocked and the cooldown is over.
        for (int i = 1; i <= maxId; i++) {
            bool isAdBuy = CheckShowAdBuy(i, currentMaxId);
            if (isAdBuy) {
                return isAdBuy;
            }
        }
        return false;
    }

}
