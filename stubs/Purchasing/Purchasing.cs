// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initialises, on a later frame, with the products it is
// given at plain local prices, and answers every purchase unpaid (OnPurchaseFailed, UserCancelled: nobody pays here).
// Only a test's own call to UnityPurchasing.LetNextPurchasePay() makes the next purchase pay: the store then issues
// a receipt and hands the purchase to the listener's ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}

	public interface IStoreExtension
	{
	}
}

namespace UnityEngine.Purchasing
{
	public enum AppStore { NotSpecified, GooglePlay, AppleAppStore }

	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public static class MacAppStore { public const string Name = "MacAppStore"; }

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return _instance;
		}

		// The store of the device's platform.
		public AppStore appStore
		{
			get
			{
				if (Application.platform == RuntimePlatform.Android)
					return AppStore.GooglePlay;
				return Application.platform == RuntimePlatform.IPhonePlayer ? AppStore.AppleAppStore : AppStore.NotSpecified;
			}
		}
	}

	// A product's id on each store.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				_ids[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal string For(string store)
		{
			string id;
			return _ids.TryGetValue(store, out id) ? id : null;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// The modules are ignored. In Unity IAP they supply the store that the builder
			// configures.
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string store = StandardPurchasingModule.Instance().appStore.ToString();
			products.Add(new ProductDefinition { id = id, storeSpecificId = (storeIDs == null ? null : storeIDs.For(store)) ?? id, type = type });
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		/// <summary>
		/// This is fixed true, while Unity IAP reports what the store's product query returned.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return receipt != null; } }
		internal DateTime purchaseDate;
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }

		public Product WithStoreSpecificID(string id)
		{
			return Array.Find(all, product => product.definition.storeSpecificId == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
		Dictionary<string, string> GetIntroductoryPriceDictionary();
		void SetApplicationUsername(string applicationUsername);
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
	}

	public static class UnityPurchasing
	{
		private static int _paying;

		// Receipts this store issued, with their products; the validator and the game-server stand-in accept only these.
		internal static readonly Dictionary<string, Product> issued = new Dictionary<string, Product>();

		// Prices by store-specific id, in US dollars; a product not listed costs 0.99.
		public static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();

		// A test's own call: the next purchase started pays, once.
		public static void LetNextPurchasePay()
		{
			_paying++;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.products.ConvertAll(definition =>
			{
				decimal price;
				if (!prices.TryGetValue(definition.storeSpecificId, out price))
					price = 0.99m;
				ProductMetadata metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = "USD", localizedPriceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture), localizedTitle = definition.storeSpecificId, localizedDescription = definition.storeSpecificId };
				return new Product { definition = definition, metadata = metadata };
			}));
			StandInFrames.Post(() =>
			{
				if (builder.products.Count == 0)
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else
					listener.OnInitialized(store, store);
			});
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
		{
			private readonly IStoreListener _listener;
			private int _transactions;

			public Store(IStoreListener listener, List<Product> products)
			{
				_listener = listener;
				this.products = new ProductCollection { all = products.ToArray() };
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				if (_paying == 0)
				{
					StandInFrames.Post(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled));
					return;
				}
				_paying--;
				string store = StandardPurchasingModule.Instance().appStore.ToString();
				product.purchaseDate = DateTime.UtcNow;
				product.transactionID = "standin." + Application.identifier + "." + (++_transactions) + "." + product.purchaseDate.Ticks;
				// Every store gets this Google-style payload. Unity IAP's Google payload also
				// carries a signature, and its Apple payload is a base64 receipt, not JSON.
				string payload = JsonConvert.SerializeObject(new { json = JsonConvert.SerializeObject(new { orderId = product.transactionID, productId = product.definition.storeSpecificId, purchaseToken = product.transactionID }) });
				product.receipt = JsonConvert.SerializeObject(new { Store = store, TransactionID = product.transactionID, Payload = payload });
				lock (issued)
					issued[product.receipt] = product;
				// The result of ProcessPurchase is dropped, so a Pending purchase is neither kept
				// nor delivered again, unlike Unity IAP, which holds it until
				// ConfirmPendingPurchase.
				StandInFrames.Post(() => _listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
			}

			/// <summary>
			/// This body is empty, whereas Unity IAP finishes the store transaction here.
			/// </summary>
			public void ConfirmPendingPurchase(Product product)
			{
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			// No purchase waits for a parent's approval here.
			public void RegisterPurchaseDeferredListener(Action<Product> callback)
			{
			}

			public Dictionary<string, string> GetIntroductoryPriceDictionary()
			{
				return new Dictionary<string, string>();
			}

			public void SetApplicationUsername(string applicationUsername)
			{
			}

			// Nothing was bought on an earlier run: the restore succeeds with nothing to hand back.
			public void RestoreTransactions(Action<bool> callback)
			{
				StandInFrames.Post(() => callback(true));
			}
		}
	}

	public enum Result { True, False, Unsupported }

	public class SubscriptionManager
	{
		private readonly Product _product;

		public SubscriptionManager(Product product, string intro_json)
		{
			// intro_json is ignored and the receipt is never read. Unity IAP parses the receipt
			// and throws NullReceiptException when there is none, where this manager gives info
			// whose isSubscribed is False.
			_product = product;
		}

		public SubscriptionInfo getSubscriptionInfo()
		{
			return new SubscriptionInfo(_product);
		}
	}

	// What this store knows of a subscription: it runs for a month from its purchase; no trial or introductory price.
	public class SubscriptionInfo
	{
		private readonly Product _product;

		internal SubscriptionInfo(Product product)
		{
			_product = product;
		}

		public string getProductId() { return _product.definition.storeSpecificId; }
		public DateTime getPurchaseDate() { return _product.purchaseDate; }
		public DateTime getExpireDate() { return _product.purchaseDate.AddMonths(1); }
		public Result isSubscribed() { return _product.hasReceipt ? Result.True : Result.False; }
		public Result isExpired() { return DateTime.UtcNow > getExpireDate() ? Result.True : Result.False; }
		public Result isCancelled() { return Result.False; }
		public Result isFreeTrial() { return Result.False; }
		public Result isAutoRenewing() { return Result.True; }
		public TimeSpan getRemainingTime() { return getExpireDate() - DateTime.UtcNow; }
		public Result isIntroductoryPricePeriod() { return Result.False; }
		public string getIntroductoryPrice() { return "not available"; }
		public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }
		public long getIntroductoryPricePeriodCycles() { return 0; }
	}

	// The JSON reader shipped with IAP: objects come back as Dictionary<string, object>, arrays as List<object>.
	public static class MiniJson
	{
		public static object JsonDecode(string json)
		{
			try
			{
				return Plain(JToken.Parse(json));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Plain(JToken token)
		{
			if (token is JObject)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
					dict[property.Name] = Plain(property.Value);
				return dict;
			}
			if (token is JArray)
				return new List<object>(((JArray)token).Select(Plain));
			// JToken.Parse turns date-like strings into DateTime by default, so such values come
			// back as DateTime, not as the strings MiniJson gives.
			return ((JValue)token).Value;
		}
	}
}
