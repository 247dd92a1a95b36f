// Stand-in for Unity IAP's purchase event: public so that only a test can deliver a purchase.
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
