/*
 * Subscription popup. It fills the BoostUI panel with the subscription rewards and the weekly
 * price, and reacts to purchase notifications from NotificationCenter. OnInit builds the date
 * formatter, wires the buttons, draws the view and then registers three notification handlers.
 * Dispose removes those handlers, disposes the formatter and unloads the package. A successful
 * purchase of shop product 1 extends the subscription and redraws the view, and most purchase
 * failures show a store alert. The buy button itself only shows a notice and sends a tracking
 * event.
 */
using UnityEngine;
using FairyGUI;
using BoostUI;
using EducationUI;
using GameLib.NotificationCenter;
using GamePurchasing;
using UnityEngine.Purchasing;
using CommonUI;
using GameSDK;

public class BoostWindow : PopupWindow<BoostMainNode>
{
    private BaseUISource _uiSource;
    /// <summary>
    /// Created in OnInit and disposed in Dispose, so Dispose expects OnInit to have run.
    /// </summary>
    private DateTimeFormatter _dateTimeFormatter;

    /// <summary>
    /// Shop entry with config id 1; it is fetched again on every reloadView.
    /// </summary>
    private ShopProductConfig _shopConfig;

    public BoostWindow() : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "BoostUI" });
        AddUISource(this._uiSource);

        this.PackageName = "BoostUI";
        this.ResourceName = "BoostMainNode";
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
        NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this);
        NotificationCenter.Default.RemoveRegister("PurchaseFailed", this);
        this._dateTimeFormatter.Dispose();
        this._dateTimeFormatter = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto,
            DateTimeFormatType.Normal, 2);

        this._mainNode.privacyBtn.onClick.Add(this.privacyBtnEvnet);
        this._mainNode.buyBtn.onClick.Add(this.buyBtnEvent);
        // The view is drawn from the current data before the notification handlers are registered.
        this.reloadView();

        NotificationCenter.Default.Register("BuyProductResult", this, this.BuyProductResult);
        NotificationCenter.Default.Register("PurchaseInitialized", this, this.PurchaseInitialized);
        NotificationCenter.Default.Register("PurchaseFailed", this, this.PurchaseFailed);
    }

    private void reloadView()
    {
        EducationData educationData = EducationNode.Instance.mainData;
        LevelRewardNode foodNode = this._mainNode.foodNode as LevelRewardNode;
        // Reward counts get a plus sign, e.g. a PlateCount of 3 shows "+3".
        foodNode.countLabel.text = string.Format("+{0}", educationData.subscriptionConfig.PlateCount);

        LevelRewardNode waiterNode = this._mainNode.waiterNode as LevelRewardNode;
        waiterNode.countLabel.text = string.Format("+{0}", educationData.subscriptionConfig.CircleCount);

        // The rate is scaled to a percentage and truncated by the int cast, e.g. 0.255 becomes 25.
        this._mainNode.cashNode.titleLabel.text = string.Format(Common.LocalizedStringForKey("carch +{0}% offline earnings!"), (int)(educationData.subscriptionConfig.OfflineRate * 100));
        this._mainNode.gemNode.titleLabel.text = string.Format(Common.LocalizedStringForKey("{0} EveryDay!"), educationData.subscriptionConfig.Gem);

        this._shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(1);
        Product product = IAPManager.Instance.GetProduct(this._shopConfig.ProductIdentifier);
        // If the store has no product for this identifier, the config's own Price goes into the
        // localized "$ {0}" pattern. Otherwise the store's localized price string is used.
        string price = ObjectConvert.isNull(product) ? string.Format(Common.LocalizedStringForKey("$ {0}"), this._shopConfig.Price) : product.metadata.localizedPriceString;

        this._mainNode.buyBtn.tipsLabel.text = string.Format(Common.LocalizedStringForKey("{0} days free trail, then {1} per week"), educationData.subscriptionConfig.FreeDay, price);

        // Page 1 marks an active subscription. The button also stops taking touches, so it can't
        // be pressed again while active.
        this._mainNode.buyBtn.status.selectedIndex = educationData.subscriptionIsActive ? 1 : 0;
        this._mainNode.buyBtn.touchable = !educationData.subscriptionIsActive;
    }

    private void BuyProductResult(NotificationMessage msg)
    {
        ShopProductConfig productData = msg.UserInfo as ShopProductConfig;
        // Every purchase result goes through this notification, so only product id 1, the
        // subscription loaded in reloadView, is handled here.
        if (productData != null && productData.ProductId == 1)
        {
            // The expiry is extended before the redraw, so reloadView sees the new
            // subscriptionIsActive state.
            EducationNode.Instance.mainData.buySubscriptionExpireTime();
            EducationNode.Instance.ShowNoticeInformationNode(Common.LocalizedStringForKey("BUY SUCCESS!"));
            this.reloadView();
        }
    }

    private void PurchaseInitialized(NotificationMessage msg)
    {
        ShopProductConfig productData = msg.UserInfo as ShopProductConfig;
        // Only logs when UserInfo is not a ShopProductConfig.
        if (productData == null)
        {
            Debug.Log("Initialized successful!");
        }
    }

    private void PurchaseFailed(NotificationMessage msg)
    {
        Product product = msg.Source as Product;
        if (product == null)
        {
            Debug.Log("Product is Null!!!");
            return;
        }
        // Unboxing cast: it throws if UserInfo holds anything other than a PurchaseFailureReason.
        PurchaseFailureReason reason = (PurchaseFailureReason)msg.UserInfo;
        // No alert for unavailable purchasing or a user cancel. Every other reason shows the store
        // connection alert.
        if (reason != PurchaseFailureReason.PurchasingUnavailable && reason != PurchaseFailureReason.UserCancelled)
        {
            var win = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
    }
    
    private void privacyBtnEvnet()
    {
        Application.OpenURL(CommonConfig.GamePrivacyPolicyUrl);
    }

    private void buyBtnEvent()
    {
        EducationNode.Instance.ShowNoticeInformationNode(Common.LocalizedStringForKey("Coming Soon"));
        // Tracks a "start_trial" click under the current user id.
        ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "start_trial");
    }
}
