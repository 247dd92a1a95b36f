// Stand-in for Unity IAP's store controller: every purchase answers unpaid, nothing is ever charged.
namespace UnityEngine.Purchasing
{
    public class PurchasingManager : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;

        internal PurchasingManager(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) == null)
            {
                Debug.LogWarning("InitiatePurchase: unknown product");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            Debug.Log("InitiatePurchase " + product.definition.id + ": no payment was taken");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
