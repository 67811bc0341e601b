/*
 * Gem shop popup. It lists the "resourceGem" shop products, and tapping a cell starts a store
 * purchase through IAPManager. Results arrive as NotificationCenter messages. A gem purchase shows
 * a thank-you alert, adds the reward gems and marks the window, so closing it plays the gem
 * animation and a haptic. While open, it sets EducationNode's StopReloadResourceGemUI flag and
 * keeps its own gem label current via changeResourceEvent. Dispose removes all these subscriptions
 * and unloads the package.
 */
using UnityEngine;
using FairyGUI;
using ShopProductUI;
using System;
using System.Collections.Generic;
using GamePurchasing;
using CommonUI;
using GameLib.NotificationCenter;
using UnityEngine.Purchasing;
using Spine.Unity;
using Spine;
using EducationUI;

public class ShopProductWindow : PopupWindow<ShopProductMainNode>
{
    private BaseUISource _uiSource;

    private List<ShopProductConfig> _list;

    /// <summary>
    /// Set by BuyGemResult and read in CloseBtnEvent.
    /// </summary>
    private bool _buyGem;

    /// <summary>
    /// Gem counter inside this window, refreshed by onChangeResource.
    /// </summary>
    private ResourceNode _gemNode;

    public ShopProductWindow() : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "ShopProductUI" });
        AddUISource(this._uiSource);

        this.PackageName = "ShopProductUI";
        this.ResourceName = "ShopProductMainNode";

        this.windowAniType = WindowAniType.Normal;

        // Raised as the window is built; CloseBtnEvent lowers it again.
        EducationNode.Instance.StopReloadResourceGemUI = true;
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
        NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this);
        NotificationCenter.Default.RemoveRegister("PurchaseFailed", this);
        // Unsubscribing stops the main data from calling onChangeResource on a disposed window.
        EducationNode.Instance.mainData.changeResourceEvent -= this.onChangeResource;
        base.Dispose();

    }

    protected override void OnInit()
    {
        base.OnInit();

        this._list = DataHandler<ShopDataHandler>.Instance.GetShopProducts("resourceGem");

        this._mainNode.list.itemRenderer = this.itemRenderer;
        this._mainNode.list.onClickItem.Add(this.clickItemEvent);
        // Setting numItems after the renderer is assigned renders one cell per product.
        this._mainNode.list.numItems = this._list.Count;

        this._gemNode = this._mainNode.resourceNode as ResourceNode;
        // Called once by hand to show the current total; the id argument is ignored.
        this.onChangeResource(0);

        NotificationCenter.Default.Register("BuyProductResult", this, this.BuyProduct);
        NotificationCenter.Default.Register("PurchaseInitialized", this, this.PurchaseInitialized);
        NotificationCenter.Default.Register("PurchaseFailed", this, this.PurchaseFailed);
        EducationNode.Instance.mainData.changeResourceEvent += this.onChangeResource;
    }

    private void onChangeResource(int id)
    {
        this._gemNode.titleLabel.text = EducationNode.Instance.mainData.getTotalGem.toMPString();
    }

    public override void CloseBtnEvent()
    {
        EducationNode.Instance.StopReloadResourceGemUI = false;
        // The animation and haptic run only if a gem purchase succeeded while this window was
        // open.
        if (this._buyGem)
        {
            EducationNode.Instance.runGemAnimation();
            TapticEngine.TriggerError();
        }

        base.CloseBtnEvent();
    }

    private void itemRenderer(int index, GObject obj)
    {
        ShopProductCellNode node = (obj as ShopProductCellNode);
        node.ReloadData(this._list[index]);
    }

    private void clickItemEvent(EventContext context)
    {
        ShopProductCellNode node = context.data as ShopProductCellNode;
        // Ignores taps that hit no product cell or whose product identifier ObjectConvert.isNull
        // treats as null.
        if (node == null || ObjectConvert.isNull(node.Config.ProductIdentifier))
            return;
        IAPManager.Instance.PurchaseProduct(node.Config.ProductIdentifier);
    }

    private void BuyProduct(NotificationMessage msg)
    {
        ShopProductConfig productData = msg.UserInfo as ShopProductConfig;
        if (productData == null)
        {
            Debug.Log("Product Data is Null!!!");
            return;
        }

        // Products of other types are left to other listeners.
        if (productData.Type == "resourceGem")
        {
            this.BuyGemResult(productData);
        }
    }

    private void BuyGemResult(ShopProductConfig productData)
    {
        this._buyGem = true;
        CommonUI.SimpleAlertWindow win = new CommonUI.SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"),
            Common.LocalizedStringForKey("BUY SUCCESS! YOU ARE THE REAL TYCOON!"));
        SingletonData<PopupManager>.Instance.ShowWindow(win);
        // Adds the reward count from the product config to the player's gems.
        EducationNode.Instance.mainData.addGem(productData.RewardKeyCount.Count);
    }
	private void PurchaseInitialized(NotificationMessage msg)
    {
        // Fetches the product list again, and resetting numItems re-renders every cell.
        this._list = DataHandler<ShopDataHandler>.Instance.GetShopProducts("resourceGem");
        this._mainNode.list.numItems = this._list.Count;
    }

    private void PurchaseFailed(NotificationMessage msg)
    {
        var product = msg.Source as Product;
        if (product == null)
        {
            Debug.Log("Product is Null!!!");
            return;
        }
        PurchaseFailureReason reason = (PurchaseFailureReason)msg.UserInfo;
        // As in the subscription window: unavailable purchasing and user cancels are silent, and
        // every other reason shows the store alert.
        if (reason != PurchaseFailureReason.PurchasingUnavailable && reason != PurchaseFailureReason.UserCancelled)
        {
            var win = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
    }



}
