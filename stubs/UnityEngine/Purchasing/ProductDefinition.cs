// Stand-in for Unity IAP's product definition.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        /// <summary>
        /// The type argument is dropped; Unity IAP keeps it as type.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }
}
