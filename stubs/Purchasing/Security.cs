// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): a receipt is valid only when the
// store stand-in issued it; the keys handed over have nothing to check here.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
		public string purchaseToken { get; internal set; }
	}

	public class UnityChannelReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt
	{
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public string originalTransactionIdentifier { get; internal set; }
		public DateTime subscriptionExpirationDate { get; internal set; }
		public DateTime cancellationDate { get; internal set; }
		public int quantity { get; internal set; }
	}

	public class CrossPlatformValidator
	{
		/// <summary>
		/// All four arguments are ignored here, whereas Unity IAP's validator uses the Google key
		/// and Apple root certificate to check each receipt's signature and the bundle id to check
		/// whom it was issued for.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, byte[] unityChannelPublicKey, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			Product product;
			lock (UnityPurchasing.issued)
			{
				if (unityIAPReceipt == null || !UnityPurchasing.issued.TryGetValue(unityIAPReceipt, out product))
					throw new IAPSecurityException("The receipt was not issued by the store.");
			}
			string id = product.definition.storeSpecificId, transaction = product.transactionID;
			if (StandardPurchasingModule.Instance().appStore == AppStore.GooglePlay)
				return new IPurchaseReceipt[] { new GooglePlayReceipt { productID = id, transactionID = transaction, purchaseToken = transaction, purchaseDate = product.purchaseDate } };
			return new IPurchaseReceipt[] { new AppleInAppPurchaseReceipt { productID = id, transactionID = transaction, originalTransactionIdentifier = transaction, quantity = 1, purchaseDate = product.purchaseDate } };
		}
	}
}
