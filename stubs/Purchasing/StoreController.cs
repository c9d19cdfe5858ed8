// Stand-in for Unity IAP's store: nothing is ever paid; every purchase fails and restoring finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        public StoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions);
        }

        public ProductCollection products { get; }

        /// <summary>
        /// Fails at once; Unity's store answers later, asynchronously.
        /// </summary>
        public void InitiatePurchase(Product product) =>
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }

    internal class ExtensionProvider : IExtensionProvider
    {
        public T GetExtension<T>() where T : IStoreExtension => new AppleExtensions() is T extension ? extension : default;
    }

    internal class AppleExtensions : IAppleExtensions
    {
        /// <summary>
        /// False is Unity IAP's signal of a failed restore.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
