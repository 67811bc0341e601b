/*
 * Runs in-app purchases through Unity IAP and has each purchase checked by the game server before
 * the store transaction is confirmed. Initialize registers the product list and starts Unity IAP,
 * which answers through OnInitialized or OnInitializeFailed; the controller and store extensions
 * exist only after OnInitialized. PurchaseProduct records an IAPData entry in _iapDatas and starts
 * the store purchase. ProcessPurchase reuses or creates that entry and sends it to the Apple or
 * Google validation request, whose handler records the verdict and, once the entry is Verified or
 * VerifyFailed, confirms the pending purchase and drops the entry. Progress and outcomes reach the
 * UI as NotificationCenter posts, and errors can open a prefilled support mail through an Android
 * intent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using DG.Tweening;
using GameHTTP;
using GameLib;
using NotificationCenter = GameLib.NotificationCenter;
using GameSDK;
using UnityEngine.Purchasing.Extension;

namespace GamePurchasing {
    /// <summary>
    /// Implements IStoreListener so Unity IAP calls back OnInitialized, OnInitializeFailed,
    /// ProcessPurchase and OnPurchaseFailed on this singleton.
    /// </summary>
    public class IAPManager : SingletonData<IAPManager>, IStoreListener {
        // 支付模块
        private const string WebSocketModulePay = "Pay";

        /// <summary>
        /// Stays null until OnInitialized, so GetProducts and GetProduct return null before then
        /// and PurchaseProduct returns false.
        /// </summary>
        private IStoreController _controller;

        /// <summary>
        /// Assigned only in OnInitialized; RestorePurchasedProducts dereferences it directly and so
        /// needs initialization first.
        /// </summary>
        private IAppleExtensions m_AppleExtensions;
        private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
        /// <summary>
        /// Captured once in OnInit; ProcessPurchase uses it to choose the local receipt check on
        /// the Google Play path.
        /// </summary>
        private bool m_IsGooglePlayStoreSelected;

        /// <summary>
        /// Created in Initialize from the tangle data classes and the app's bundle identifier, and
        /// used only on the Google Play path of ProcessPurchase.
        /// </summary>
        CrossPlatformValidator validator;

        // 订单列表
        private List<IAPData> _iapDatas;

        /// <summary>
        /// True only on an Android runtime whose configured Unity IAP store is Google Play; any
        /// other Android store yields false.
        /// </summary>
        public static bool IsGooglePlayStoreSelected()
        {
            var currentAppStore = StandardPurchasingModule.Instance().appStore;
            return Application.platform == RuntimePlatform.Android && currentAppStore == AppStore.GooglePlay;
        }

        /// <summary>
        /// 根据指定的 storeProductID 获取订单信息
        /// </summary>
        /// <returns></returns>
        private IAPData GetIAPDataByStoreProductID(string storeProductID) {
            // Linear scan that returns the first entry with a matching store product ID, or null.
            // AddTransaction is the only path that adds entries and it reuses existing ones, so at
            // most one entry per store product ID exists.
            IAPData findData = null;

            for (int i = 0; i < _iapDatas.Count; i++) {
                IAPData data = _iapDatas.objectValue(i);
                if (data.storeProductID.Equals(storeProductID)) {
                    findData = data;
                    break;
                }
            }

            return findData;
        }

        /// <summary>
        /// Same scan keyed on the transaction ID; the validation handlers use it with the
        /// transactionId they sent as a request parameter.
        /// </summary>
        private IAPData GetIAPDataByTransactionID(string transactionID) {
            IAPData findData = null;

            for (int i = 0; i < _iapDatas.Count; i++) {
                IAPData data = _iapDatas.objectValue(i);
                if (data.transactionID.Equals(transactionID)) {
                    findData = data;
                    break;
                }
            }

            return findData;
        }

        public Product[] GetProducts() {
            if (_controller == null)
                return null;
            return _controller.products.all;
        }

        /// <summary>
        /// Looks up by store-specific ID (the productIdentifier passed to Initialize), not by the
        /// numeric productId used as the generic ID.
        /// </summary>
        public Product GetProduct(string storeProductID) {
            if (_controller == null)
                return null;
            return _controller.products.WithStoreSpecificID(storeProductID);
        }

        /// <summary>
        /// Overrides the base setup hook; it creates the empty order list and caches the store
        /// choice before any purchase call uses them.
        /// </summary>
        protected override void OnInit() {
            Debug.Log("IAPManager OnInit");
            _iapDatas = new List<IAPData>();
            m_IsGooglePlayStoreSelected = IsGooglePlayStoreSelected();
        }

        /// <summary>
        /// Each entry needs productId (int), productIdentifier and productType (an int cast to
        /// ProductType). Example: {productId: 3, productIdentifier: "gems_small", productType: 0}
        /// registers generic ID "3" with store ID "gems_small" for both Apple and Google Play.
        /// </summary>
        public void Initialize(List<Dictionary<string, object>> products) {
            var module = StandardPurchasingModule.Instance();
            var builder = ConfigurationBuilder.Instance(module);
            var bundleId = Application.identifier;
            validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
                        UnityChannelTangle.Data(), bundleId);
            Debug.Log("Request items:");

            for (var i = 0; i < products.Count; i++) {
                var product = products.dictionaryValue(i);
                var id = product.intValue("productId");
                string productIdentifier = product.stringValue("productIdentifier");
                var type = (ProductType)product.intValue("productType");

                builder.AddProduct(id.ToString(), type, new IDs()
                {
                    { productIdentifier, AppleAppStore.Name },
                    { productIdentifier, GooglePlay.Name }
                });

                Debug.Log($"productId: {id}, productIdentifier: {productIdentifier} productType: {type}");
            }

            // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed
            // on this object.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Stores the controller and both extension providers first, then posts PurchaseInitialized
        /// through InitUI; everything after that only registers a listener and logs.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            this._controller = controller;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
            InitUI(controller.products.all);

            // Deferred purchases that are awaiting approval are only logged by OnDeferred, and no
            // IAPData entry changes.
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

            // Introductory price data is keyed by store-specific ID; a product missing from it
            // passes a null intro JSON to SubscriptionManager.
            var dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
            Debug.Log("Available items:");
            // Logs each purchasable product's metadata and, for subscriptions that carry a
            // receipt, the SubscriptionManager details.
            foreach (var item in controller.products.all) {
                if (item.availableToPurchase) {
                    var msg = string.Join(" - ", item.metadata.localizedTitle,
                                item.metadata.localizedDescription,
                                item.metadata.isoCurrencyCode,
                                item.metadata.localizedPrice.ToString(),
                                item.metadata.localizedPriceString,
                                item.transactionID,
                                item.receipt);
                    Debug.Log(msg);
                    if(item.receipt != null) {
                        if(item.definition.type == ProductType.Subscription) {
                            if (checkIfProductIsAvailableForSubscriptionManager(item.receipt)) {
                                string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
                                SubscriptionManager p = new SubscriptionManager(item, intro_json);
                                SubscriptionInfo info = p.getSubscriptionInfo();
                                Debug.Log("product id is: " + info.getProductId());
                                Debug.Log("purchase date is: " + info.getPurchaseDate());
                                Debug.Log("subscription next billing date is: " + info.getExpireDate());
                                Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                                Debug.Log("is expired? " + info.isExpired().ToString());
                                Debug.Log("is cancelled? " + info.isCancelled());
                                Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                                Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                                Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                                Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                                Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                                Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                                Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());
                            } else {
                                Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
                            }
                        } else {
                            Debug.Log("the product is not a subscription product");
                        }
                    } else {
                        Debug.Log("the product should have a valid receipt");
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the Unity IAP receipt wrapper and requires both Store and Payload. For Google
        /// Play it walks Payload, then json, then developerPayload, and returns true only if that
        /// last object has both is_free_trial and has_introductory_price_trial. Apple, AmazonApps
        /// and Mac App Store return true once Payload is non-null. Any other store, or a null
        /// Payload, returns false.
        /// </summary>
        private bool checkIfProductIsAvailableForSubscriptionManager(string receipt) {
            var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
            if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload")) {
                Debug.Log("The product receipt does not contain enough information");
                return false;
            }
            var store = (string)receipt_wrapper["Store"];
            var payload = (string)receipt_wrapper["Payload"];

            if(payload != null) {
                switch (store) {
                    case GooglePlay.Name: {
                            var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                            if (!payload_wrapper.ContainsKey("json")) {
                                Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                                return false;
                            }
                            var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                            if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload")) {
                                Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                                return false;
                            }
                            var developerPayloadJSON = (string)original_json_payload_wrapper["developerPayload"];
                            var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                            if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial")) {
                                Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                                return false;
                            }
                            return true;
                        }
                    case AppleAppStore.Name:
                    case "AmazonApps":
                    case MacAppStore.Name: {
                        return true;
                    }
                    default: {
                            return false;
                        }
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// Ignores the product list and only posts PurchaseInitialized with no sender or payload.
        /// </summary>
        void InitUI(IEnumerable<Product> items) {
            NotificationCenter.NotificationCenter.Default.Post("PurchaseInitialized", null, null, false);
        }

        /// <summary>
        /// Forwarded to the Apple extension only after initialization; before that the call does
        /// nothing.
        /// </summary>
        public void SetApplicationUserName(string userId) {
            if(m_AppleExtensions != null) {
                m_AppleExtensions.SetApplicationUsername(userId);
            }
        }

        /// <summary>
        /// True on iOS, macOS, tvOS and the three Windows Store player builds; Android and every
        /// other platform return false.
        /// </summary>
        public bool NeedRestoreButton() {
            return Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.tvOS ||
                Application.platform == RuntimePlatform.WSAPlayerX86 ||
                Application.platform == RuntimePlatform.WSAPlayerX64 ||
                Application.platform == RuntimePlatform.WSAPlayerARM;
        }

        /// <summary>
        /// Returns false if an entry for this store ID already exists, so a repeated request starts
        /// nothing while one is open. Example: buying "gems_small" twice returns true, then false,
        /// until RemoveTransaction or OnPurchaseFailed drops the entry. It also returns false
        /// before initialization or for an unknown ID.
        /// </summary>
        public bool PurchaseProduct(string storeProductID) {
            IAPData iapData = GetIAPDataByStoreProductID(storeProductID);
            if (iapData != null)
                return false;

            Debug.LogFormat("GetIAPDataByStoreProductID {0}", storeProductID);

            Product product = GetProduct(storeProductID);
            if (product == null || _controller == null)
                return false;

            // The entry is created before InitiatePurchase so that ProcessPurchase and
            // OnPurchaseFailed can find it by store ID.
            iapData = AddTransaction(product);

            _controller.InitiatePurchase(product);
            // Shows the loading indicator. The validation handlers, the receipt-exception branch
            // and OnPurchaseFailed post NetworkLoading false.
            NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, true, false);
            return true;
        }

        /// <summary>
        /// Unity IAP calls this for new purchases and for purchases left unfinished in earlier
        /// sessions. AddTransaction reuses the entry from PurchaseProduct, or creates one when no
        /// PurchaseProduct call preceded it.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.storeSpecificId);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);

            // 无论是那个平台，支付成功后还得把交易提交到服务器上做校验并通知发放物品
            IAPData iapData = AddTransaction(e.purchasedProduct);
            if (iapData == null) {
                return PurchaseProcessingResult.Complete;
            }
            else if(iapData.status == IAPStatus.Verifying) {
                return PurchaseProcessingResult.Complete;
            }

            // Both calls run before the user-data check, so the entry is updated even when no
            // server request follows.
            iapData.CompleteTransaction(e.purchasedProduct);

            iapData.VerifyTransaction(e.purchasedProduct);

            // Without loaded user data no validation request is sent, and the entry stays in
            // _iapDatas.
            if (DataHandler<UserBaseDataHandler>.Instance.IsNullData)
            {
                return PurchaseProcessingResult.Complete;
            }

            // iPhone goes straight to server validation, Google Play checks the receipt locally
            // first, and any other platform returns Complete with no server call.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AppleIAPValidating(iapData);
            }
            else if (m_IsGooglePlayStoreSelected)
            {
                try
                {
                    // Throws IAPSecurityException when the receipt fails the local check; the loop
                    // below only logs receipt fields.
                    IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

                    Debug.Log("Receipt is valid. Contents:");
                    foreach (IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                        if (null != google)
                        {
                            Debug.Log(google.purchaseState);
                            Debug.Log(google.purchaseToken);
                        }

                        UnityChannelReceipt unity = productReceipt as UnityChannelReceipt;
                        if (null != unity)
                        {
                            Debug.Log(unity.productID);
                            Debug.Log(unity.purchaseDate);
                            Debug.Log(unity.transactionID);
                        }

                        AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                        if (null != apple)
                        {
                            Debug.Log(apple.originalTransactionIdentifier);
                            Debug.Log(apple.subscriptionExpirationDate);
                            Debug.Log(apple.cancellationDate);
                            Debug.Log(apple.quantity);
                        }
                    }

                    GoogleIAPValidating(iapData);

                    return PurchaseProcessingResult.Complete;
                }
                catch (IAPSecurityException ex)
                {
                    Debug.Log("Invalid receipt, not unlocking content. " + ex);
                    // RemoveTransaction drops the entry only if its status is Verified or
                    // VerifyFailed. Returning Pending keeps the store transaction open in Unity
                    // IAP instead of finishing it.
                    RemoveTransaction(iapData);
                    NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false, false);
                    return PurchaseProcessingResult.Pending;
                }
            }

            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Apple restore only; restored purchases come back through ProcessPurchase. Call it only
        /// after OnInitialized has set m_AppleExtensions.
        /// </summary>
        public void RestorePurchasedProducts(Action<bool> callback)
        {
            m_AppleExtensions.RestoreTransactions(callback);
        }

        #region Apple validate
        /// <summary>
        /// Sends the entry's transaction, product, price, currency and receipt to the
        /// iosIapValidating action of the Pay module. The transactionId parameter is how the
        /// handler finds the entry again. PopupType None leaves error display to the handler.
        /// </summary>
        private void AppleIAPValidating(IAPData data) {
            HTTPRequest request = new HTTPRequest(WebSocketModulePay, "iosIapValidating", AppleIAPValidatingHandler);
            request.SetParams("device", CommonConfig.Device);
            request.SetParams("transactionId", data.transactionID);
            request.SetParams("storeProductId", data.storeProductID);
            request.SetParams("price", data.price);
            request.SetParams("currency", data.currency);
            request.SetParams("receiptData", data.receipt);
            request.PopupType = ErrorPopupType.None;
            request.SetUserIdAsParam = true;
            request.userData = data.productId;
            request.RequestStart();
        }

        /// <summary>
        /// On a server OK, the status in the data object decides the outcome: 0 is success and
        /// anything else is a rejected receipt, while a missing status defaults to
        /// ServerErrorCode.OK's value. On a server error the outcome is marked unknown and the
        /// error mail opens. RemoveTransaction is not called on that path, so the entry stays in
        /// _iapDatas.
        /// </summary>
        private void AppleIAPValidatingHandler(HTTPRequest request, HTTPMessage response) {
            string transactionID = DictionaryConvert.stringValue(request.Params, "transactionId", null);
            IAPData data = GetIAPDataByTransactionID(transactionID);

            if (response.ErrorCode == ServerErrorCode.OK) {
                var dataResult = ObjectConvert.toDictionary(response.Data, null);
                int status = dataResult.intValue("status", (int)ServerErrorCode.OK);

                if(status == 0) {
                    data.VerifySuccess();
                    // Only verified purchases are reported to ChannelManager.
                    ChannelManager.Instance.TrackingPurchaseEvent(data);
                }else {
                    data.VerifyFailed();
                }

                RemoveTransaction(data);
            } else {
                data.VerifyUnkown();
                SendErrorMsg((int)response.ErrorCode, string.Empty);
            }

            NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false, false);
            // PurchaseResult carries the original request and response, so listeners can read the
            // request's userData (the entry's productId).
            NotificationCenter.NotificationCenter.Default.Post("PurchaseResult", request, response, false);
        }
        #endregion

        #region Google validate
        /// <summary>
        /// Same request as the Apple path, but sent to the googleIapValidating action.
        /// </summary>
        private void GoogleIAPValidating(IAPData data) {
            HTTPRequest request = new HTTPRequest(WebSocketModulePay, "googleIapValidating", GoogleIAPValidatingHandler);
            request.SetParams("device", CommonConfig.Device);
            request.SetParams("transactionId", data.transactionID);
            request.SetParams("storeProductId", data.storeProductID);
            request.SetParams("price", data.price);
            request.SetParams("currency", data.currency);
            request.SetParams("receiptData", data.receipt);
            request.PopupType = ErrorPopupType.None;
            request.SetUserIdAsParam = true;
            request.userData = data.productId;
            request.RequestStart();
        }

        /// <summary>
        /// Unlike the Apple handler, the server error code alone decides success, and
        /// RemoveTransaction runs on both outcomes.
        /// </summary>
        private void GoogleIAPValidatingHandler(HTTPRequest request, HTTPMessage response) {
            string transactionID = DictionaryConvert.stringValue(request.Params, "transactionId", null);
            IAPData data = GetIAPDataByTransactionID(transactionID);

            if (response.ErrorCode == ServerErrorCode.OK) {
                data.VerifySuccess();
                ChannelManager.Instance.TrackingPurchaseEvent(data);
            } else {
                data.VerifyFailed();
                SendErrorMsg((int)response.ErrorCode, string.Empty);
            }

            RemoveTransaction(data);
            NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false, false);
            NotificationCenter.NotificationCenter.Default.Post("PurchaseResult", request, response, false);
        }
        #endregion

        /// <summary>
        /// Get-or-create keyed on the store-specific ID, so repeated ProcessPurchase calls for the
        /// same product share one entry.
        /// </summary>
        private IAPData AddTransaction(Product product) {
            IAPData iapData = GetIAPDataByStoreProductID(product.definition.storeSpecificId);
            if (iapData == null) {
                iapData = AddIAPData(product);
            }

            return iapData;
        }

        /// <summary>
        /// Entries in any other status are kept, and their store purchase is not confirmed here.
        /// ConfirmPendingPurchase needs _controller, so this runs only after initialization.
        /// </summary>
        private void RemoveTransaction(IAPData iapData) {
            if (iapData.status == IAPStatus.Verified || iapData.status == IAPStatus.VerifyFailed)
            {
                Product product = GetProduct(iapData.storeProductID);
                _controller.ConfirmPendingPurchase(product);

                // NOTE: 移除 IAP 处理对象之前, 必须先调用 IStoreController.ConfirmPendingPurchase
                RemoveIAPData(iapData);
            }
        }

        private IAPData AddIAPData(Product product) {
            IAPData data = new IAPData(product);
            _iapDatas.Add(data);
            return data;
        }

        /// <summary>
        /// The Contains check makes a null or already-removed entry a no-op; OnPurchaseFailed
        /// relies on this when no entry matches.
        /// </summary>
        private void RemoveIAPData(IAPData iapData) {
            if (_iapDatas.Contains(iapData))
                _iapDatas.Remove(iapData);
        }

        /// <summary>
        /// Only logs. _controller stays null, so GetProduct keeps returning null and
        /// PurchaseProduct keeps returning false.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error) {
            Debug.LogWarning("Billing failed to initialize!");
            switch (error) {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogWarning("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.LogWarning("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.LogWarning("No products available for purchase!");
                    break;
            }
        }

        /// <summary>
        /// A user cancellation skips the error mail, but the entry is still dropped and the loading
        /// indicator cleared, so the product can be bought again. For other reasons the error code
        /// sent is the PurchaseFailureReason's numeric value.
        /// </summary>
        public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
            if(r != PurchaseFailureReason.UserCancelled) {
                string errorMsg = string.Format("Purchase failed: {0}, Purchase Failure Reason: {1}",
                        item.definition.storeSpecificId, r);
                Debug.LogError(errorMsg);
                SendErrorMsg((int)r, string.Empty);
            }

            IAPData data = GetIAPDataByStoreProductID(item.definition.storeSpecificId);
            RemoveIAPData(data);
            NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false, false);
            NotificationCenter.NotificationCenter.Default.Post("PurchaseFailed", item, r, false);
        }

        private void OnDeferred(Product item) {
            Debug.Log("Purchase deferred: " + item.definition.storeSpecificId);
        }

        /// <summary>
        /// Builds a localized subject, an apology text and a diagnostic body with user ID, app
        /// version, error text, code, device model and OS ("unknown" when null), then opens the
        /// feedback mail. It reads GameBaseUserData.userId, so user data must be loaded first.
        /// </summary>
        private void SendErrorMsg(int errorCode, string errorMsg) {
            string subject = string.Format(Common.LocalizedStringForKey("{0} purchase feedback", true), Common.LocalizedStringForKey("AppName", true));
            string message = Common.LocalizedStringForKey("sorry, purchase met some problem, try it later or contact support@lanbera.com", true);
            string body = string.Format(Common.LocalizedStringForKey("userId:{0}, version:{1}, errorMsg:{2}, errorCode:{3}, device:{4}, system:{5}", true),
                        DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId,
                            Application.version, errorMsg, errorCode,
                            SystemInfo.deviceModel ?? "unknown",
                            SystemInfo.operatingSystem ?? "unknown");

            SendFeedback(subject, message, body,
                         Common.LocalizedStringForKey("OkTitle", true),
                         Common.LocalizedStringForKey("CancelTitle", true),
                         Common.LocalizedStringForKey("OkTitle", true));
        }

        /// <summary>
        /// The dictionary is serialized only for the error log. The mail itself gets just the
        /// subject, message and feedback, and the button titles go no further than the log.
        /// </summary>
        public void SendFeedback(string subject,string message,string feedback,
                                 string okTitle, string cancelTitle, string confirmTitle) {

            var dict = new Dictionary<string, object>() {
                { "subject", subject },
                { "message", message },
                { "feedback", feedback },
                { "okTitle", okTitle },
                { "cancelTitle", cancelTitle },
                { "confirmTitle", confirmTitle },
                { "CancelEmail", Common.LocalizedStringForKey ("CancelEmail", true) },
                { "SaveEmail", Common.LocalizedStringForKey ("SaveEmail", true) },
                { "Thank you", Common.LocalizedStringForKey ("Thank you", true) },
                { "FailEmail", Common.LocalizedStringForKey ("FailEmail", true) }
            };

            string json = JsonParse.SerializeObject(dict);
            Debug.LogError(json);

            AndroidSendMail(subject, message, feedback);
        }

        // 发送邮件
        public void SendMail(string subject, string message, string feedback,
            string okTitle, string cancelTitle, string confirmTitle) {

            var dict = new Dictionary<string, object>() {
                { "subject", subject },
                { "message", message },
                { "feedback", feedback },
                { "okTitle", okTitle },
                { "cancelTitle", cancelTitle },
                { "confirmTitle", confirmTitle },
                { "CancelEmail", Common.LocalizedStringForKey ("CancelEmail", true) },
                { "SaveEmail", Common.LocalizedStringForKey ("SaveEmail", true) },
                { "Thank you", Common.LocalizedStringForKey ("Thank you", true) },
                { "FailEmail", Common.LocalizedStringForKey ("FailEmail", true) }
            };

            AndroidSendMail(subject, message, feedback);
        }

        /// <summary>
        /// Builds an Android ACTION_SENDTO intent addressed by a mailto URI to
        /// CommonConfig.SupportEmail, adds the subject and a body of message and feedback joined by
        /// a newline, and starts it from Unity's current activity. It goes through the Java bridge,
        /// so it depends on an Android runtime.
        /// </summary>
        private void AndroidSendMail(string subject,string message,string feedback) {
            string body = string.Format("{0}\n{1}", message, feedback);
            string mailto = string.Format("mailto:{0}", CommonConfig.SupportEmail);

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SENDTO"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", mailto);
            intentObject.Call<AndroidJavaObject>("setData", uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),body);
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
}
