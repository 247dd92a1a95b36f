// Stand-in for Unity IAP's store module: the stand-in store takes no payment.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule instance;

        public static StandardPurchasingModule Instance()
        {
            return instance ?? (instance = new StandardPurchasingModule());
        }
    }
}
