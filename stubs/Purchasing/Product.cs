// Stand-in for Unity IAP's Product, ProductDefinition, ProductMetadata and ProductCollection.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string localizedPriceString { get; } = "";
        public string isoCurrencyCode { get; } = "";
    }

    public class Product
    {
        // Test side: a product to hand to a listener's ProcessPurchase.
        public Product(string id, ProductType type)
        {
            definition = new ProductDefinition(id, type);
        }

        public ProductDefinition definition { get; }
        /// <summary>
        /// Price stays 0 and both strings stay empty, and availableToPurchase is always true; Unity
        /// IAP takes all of these from the store.
        /// </summary>
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
                all.Add(new Product(definition.id, definition.type));
        }

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }
}
