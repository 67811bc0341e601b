using UnityEngine.Purchasing;

namespace GamePurchasing
{
    // One purchase under way in IAPManager: the product, what the store gave for it, and its receipt's check.
    public class IAPData
    {
        public int productId;
        public string storeProductID;
        public string transactionID = string.Empty;
        public string receipt;
        public decimal price;
        public string currency;
        public IAPStatus status;

        public IAPData(Product product)
        {
            productId = ObjectConvert.toInt(product.definition.id);
            storeProductID = product.definition.storeSpecificId;
            price = product.metadata.localizedPrice;
            currency = product.metadata.isoCurrencyCode;
        }

        // The store took the payment.
        public void CompleteTransaction(Product product)
        {
            transactionID = product.transactionID ?? string.Empty;
            receipt = product.receipt;
        }

        public void VerifyTransaction(Product product)
        {
            status = IAPStatus.Verifying;
        }

        public void VerifySuccess()
        {
            status = IAPStatus.Verified;
        }

        public void VerifyFailed()
        {
            status = IAPStatus.VerifyFailed;
        }

        // The server gave no verdict: the receipt may be checked again.
        public void VerifyUnkown()
        {
            status = IAPStatus.None;
        }
    }
}
