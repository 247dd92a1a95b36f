// Stand-in for Unity IAP's store metadata: the stand-in store has no price list, so the price is empty.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
        }

        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
    }
}
