// Stand-in for Unity IAP's setup: ConfigurationBuilder, StandardPurchasingModule and UnityPurchasing.Initialize.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) =>
            new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// OnInitializeFailed is never called; Unity IAP answers later, once the store replies, and can
    /// report failure instead.
    /// </summary>
    public static class UnityPurchasing
    {
        // Hands the listener a store with the configured products at once.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
    }
}
