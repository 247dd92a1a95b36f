// Stand-in for Unity IAP's entry point: initialises the stand-in store with the configured products.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!builder.products.Any())
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            PurchasingManager manager = new PurchasingManager(listener, new ProductCollection(builder.products));
            listener.OnInitialized(manager, manager);
        }
    }
}
