/*
 * Holds the shop product configs loaded from shop.json, keyed by product id as a string, and
 * answers lookups for the store UI and in-app purchase setup. OnInit also subscribes to
 * "PurchaseResult" notifications. On a successful request it reads the product id from the
 * request's userData and reposts the result as "BuyProductResult" together with the matching
 * product config. Filtering and sorting by Order happen on each call, so results reflect the
 * configs from the last OnLoadConfig.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;

public class ShopProductType
{ 
    public const string vip = "vip";
    public const string gem = "resourceGem";
    public const string removeAds = "removeAds";
}

public class ShopProductId
{
    public const int Subscription = 1;
    public const int RemoveAds = 2;
}

public class ShopNotification
{
    public const string BuyProductResult = "BuyProductResult";
}

sealed class ShopDataHandler : DataHandler<ShopDataHandler>
{
    public const string WebSocketModuleShopProduct = "Shop";
    public const string WebSocketActionBuyProduct = "buyProduct";

    private Dictionary<string, ShopProductConfig> shopProductConfigs;

    protected override void OnInit()
    {
        shopProductConfigs = new Dictionary<string, ShopProductConfig>();
        _configRelativeURL = "shop.json";
        _tableName = "shop";

        // Failed requests are ignored, and no BuyProductResult is posted for them.
        NotificationCenter.Default.Register("PurchaseResult", this, delegate (NotificationMessage msg)
        {
            HTTPMessage httpMessage = msg.UserInfo as HTTPMessage;

            if (httpMessage.ErrorCode != HTTPError.None)
            {
                return;
            }
            HTTPRequest request = msg.Source as HTTPRequest;

            // The product id travels with the HTTP request as its userData.
            int productId = ObjectConvert.toInt(request.userData);

            ShopProductConfig shopProduct = GetConfigData(productId);

            NotificationCenter.Default.Post("BuyProductResult", httpMessage, shopProduct);

        });
    }

    /// <summary>
    /// Removes the registration made in OnInit.
    /// </summary>
    ~ShopDataHandler()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PurchaseResult", this);
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        shopProductConfigs.Clear();

        Dictionary<string, object> shopProducts = DictionaryConvert.dictionaryValue(_config, "config");

        foreach (KeyValuePair<string, object> item in shopProducts)
        {
            ShopProductConfig shopProduct = new ShopProductConfig();
            shopProduct.ReloadConfig(ObjectConvert.toDictionary(item.Value));
            shopProductConfigs.Add(item.Key, shopProduct);
        }
    }

    public List<ShopProductConfig> GetShopProducts(string type)
    {
        List<ShopProductConfig> list = new List<ShopProductConfig>();

        foreach (KeyValuePair<string, ShopProductConfig> item in shopProductConfigs)
        {
            if (!item.Value.Visible)
                continue;

            if (item.Value.Type != type)
            {
                continue;
            }

            list.Add(item.Value);
        }

        // List.Sort is not stable, so products with equal Order may come back in either order.
        list.Sort(delegate (ShopProductConfig x, ShopProductConfig y)
        {
            return x.Order.CompareTo(y.Order);
        });

        return list;
    }

    /// <summary>
    /// Returns the visible products that have a store identifier, in dictionary order rather than
    /// sorted.
    /// </summary>
    public List<ShopProductConfig> GetAllIAPProducts()
    {
        List<ShopProductConfig> list = new List<ShopProductConfig>();

        foreach (KeyValuePair<string, ShopProductConfig> item in shopProductConfigs)
        {
            if (!item.Value.Visible)
                continue;

            if (ObjectConvert.isNull(item.Value.ProductIdentifier))
            {
                continue;
            }

            list.Add(item.Value);
        }

        return list;
    }

    /// <summary>
    /// Works on the raw config dictionaries rather than the parsed configs, and does not check
    /// visibility. Entries without a productIdentifier are skipped, and the rest are sorted by
    /// "order", with a missing value counting as 0.
    /// </summary>
    public List<Dictionary<string, object>> IAPProductConfigs
    {
        get 
        {
            Dictionary<string, object> shopProducts = DictionaryConvert.dictionaryValue(_config, "config");
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            foreach (KeyValuePair<string, object> item in shopProducts)
            {
                Dictionary<string, object> shopProduct = ObjectConvert.toDictionary(item.Value);
                
                string iapId = DictionaryConvert.stringValue(shopProduct, "productIdentifier");

                if (string.IsNullOrEmpty(iapId))
                {
                    continue;
                }

                list.Add(shopProduct);
            }

            list.Sort(delegate (Dictionary<string, object> x, Dictionary<string, object> y) 
            {
                return DictionaryConvert.intValue(x, "order", 0).CompareTo(DictionaryConvert.intValue(y, "order", 0));
            });

            return list;
        }
    }

    /// <summary>
    /// 根据productId获取ShopProduct配置
    /// </summary>
    /// <param name="productId">ProductId.</param>
    public ShopProductConfig GetConfigData(int productId)
    {
        // Config keys are product ids as strings, so the int is converted before the lookup.
        return DictionaryConvert.objectValue(shopProductConfigs, ObjectConvert.toString(productId));
    }

    /// <summary>
    /// Picks the visible product of the given type with the lowest Order whose first reward count
    /// is greater than lackCount. When no product exceeds it, the product with the highest Order is
    /// returned, and null is returned when the type has no visible products. Example: rewards of
    /// 100, 500 and 1200 in Order with a lackCount of 300 give the 500 product, and a lackCount of
    /// 2000 gives the 1200 product.
    /// </summary>
    public ShopProductConfig GetConfigData(string type, long lackCount)
    {
        List<ShopProductConfig> list = new List<ShopProductConfig>();
        foreach (KeyValuePair<string, ShopProductConfig> item in shopProductConfigs)
        {
            ShopProductConfig data = item.Value;

            if (!data.Visible)
                continue;

            if (!type.Equals(item.Value.Type))
            {
                continue;
            }
            list.Add(data);
        }

        list.Sort(delegate (ShopProductConfig x, ShopProductConfig y)
        {
            return x.Order.CompareTo(y.Order);
        });

        ShopProductConfig resultshopProduct = null;

        double resourceCount = 0;

        for (int i = 0; i < list.Count; i++)
        {
            // Only the first reward of each product's reward set is compared.
            resourceCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(list[i].RewardId).Count;

            ShopProductConfig shopProduct = ListConvert.objectValue(list, i, defaultValue: (ShopProductConfig)null);

            if (resourceCount > lackCount)
            {
                resultshopProduct = shopProduct;
                break;

            }

            // Kept so that the last candidate is returned if no reward is large enough.
            resultshopProduct = shopProduct;

        }

        return resultshopProduct;
    }
}
