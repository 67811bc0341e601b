/*
 * Popup that sells the remove-ads product: it shows the store's localized price when IAPManager
 * has the product and otherwise a price from shop config 2. Tapping buy starts a purchase whose
 * outcome comes back through notifications. A successful removeAds purchase closes this window and
 * queues a thank-you alert. A failure other than unavailable or user-cancelled queues a connection
 * alert. Listeners registered in OnInit are removed in Dispose.
 */
using System;
using UnityEngine;
using FairyGUI;
using RemoveAdsUI;
using CommonUI;

public class RemoveAdsWindow : PopupWindow<RemoveAdsMainNode>
{
    private BaseUISource _uiSource;
    private ShopProductConfig _shopProductConfig;

    public RemoveAdsWindow()
    {
        this._uiSource = new BaseUISource(true, new string[] { "RemoveAdsUI" });
        this.AddUISource(this._uiSource);
        this.PackageName = "RemoveAdsUI";
        this.ResourceName = "RemoveAdsMainNode";
        this.windowAniType = WindowAniType.Normal;
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();

        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this);
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PurchaseFailed", this);

        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        // Config 2 supplies both the store product identifier and the fallback price.
        this._shopProductConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(2);


        UnityEngine.Purchasing.Product product = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(this._shopProductConfig.ProductIdentifier);

        // When IAPManager returns no product, the config Price fills the localized "$ {0}"
        // template; otherwise the store's localized price string is shown.
        this._mainNode.mainNode.buyBtn.text = ObjectConvert.isNull(product) ? string.Format(Common.LocalizedStringForKey("$ {0}"), _shopProductConfig.Price) : product.metadata.localizedPriceString;
        this._mainNode.mainNode.buyBtn.onClick.Add(buyEvent);

        GameLib.NotificationCenter.NotificationCenter.Default.Register("BuyProductResult", this, BuyProduct);
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PurchaseInitialized", this, PurchaseInitialized);
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PurchaseFailed", this, PurchaseFailed);
    }

    /// <summary>
    /// UserInfo must be a ShopProductConfig; anything else becomes null and is only logged.
    /// Purchases of other product types are ignored here.
    /// </summary>
    private void BuyProduct(GameLib.NotificationCenter.NotificationMessage msg)
    {
        ShopProductConfig shopProductConfig = msg.UserInfo as ShopProductConfig;

        if (shopProductConfig == null)
        {
            Debug.Log("Product Data is Null!!!");
            return;
        }

        if (shopProductConfig.Type == "removeAds")
        {
            BuyResult(shopProductConfig);
        }

    }


    /// <summary>
    /// Closes through the normal popup path first, then hands the alert to PopupManager to show.
    /// </summary>
    private void BuyResult(ShopProductConfig productData)
    {
        CloseBtnEvent();
        SimpleAlertWindow alert = new SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), Common.LocalizedStringForKey("BUY SUCCESS! YOU ARE THE REAL TYCOON!"));
        SingletonData<PopupManager>.Instance.ShowWindow(alert);
    }


    private void PurchaseInitialized(GameLib.NotificationCenter.NotificationMessage msg)
    {

    }

    /// <summary>
    /// Source must be a Product or the message is logged and dropped; UserInfo is cast directly to
    /// PurchaseFailureReason.
    /// </summary>
    private void PurchaseFailed(GameLib.NotificationCenter.NotificationMessage msg)
    {

        UnityEngine.Purchasing.Product product = msg.Source as UnityEngine.Purchasing.Product;
        if (product == null)
        {
            Debug.Log("Product is Null!!!");
            return;
        }

        UnityEngine.Purchasing.PurchaseFailureReason reason = (UnityEngine.Purchasing.PurchaseFailureReason)msg.UserInfo;
        // Unavailable purchasing and user cancellation close nothing and show nothing; every other
        // reason shows the alert.
        if (reason != UnityEngine.Purchasing.PurchaseFailureReason.PurchasingUnavailable &&
            reason != UnityEngine.Purchasing.PurchaseFailureReason.UserCancelled)
        {
            //tip
            SimpleAlertWindow alert = new SimpleAlertWindow("", Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
            SingletonData<PopupManager>.Instance.ShowWindow(alert);
        }


    }


    private void buyEvent()
    {
        // The result is not returned here; it comes back through the BuyProductResult or
        // PurchaseFailed notifications.
        SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(this._shopProductConfig.ProductIdentifier);
    }
}
