// Stand-in for Unity IAP's product: a configured product the stand-in store offers.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(string.Empty, definition.id);
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
    }
}
