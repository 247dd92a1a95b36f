// Stand-in for Unity IAP's purchase event: the store never sends one, as nothing is paid; only a test builds one.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
