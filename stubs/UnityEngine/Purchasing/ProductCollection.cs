// Stand-in for Unity IAP's product collection: the products the store was initialised with.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly List<Product> list = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition d in definitions) list.Add(new Product(d));
        }

        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }
}
