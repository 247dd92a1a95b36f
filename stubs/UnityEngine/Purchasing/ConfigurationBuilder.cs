// Stand-in for Unity IAP's configuration builder: collects the products to sell.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> list = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        /// <summary>
        /// The modules are ignored here; Unity IAP's builder sets up the store from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public IEnumerable<ProductDefinition> products { get { return list; } }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            list.RemoveAll(p => p.id == id);
            list.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }
}
