// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service with no store behind it:
// UnityPurchasing.Initialize answers the listener's OnInitialized at once with a controller that
// knows the products added to the ConfigurationBuilder. Every purchase is answered unpaid:
// InitiatePurchase calls the listener's OnPurchaseFailed(product, PaymentDeclined). Only a test's
// own code may set UnityPurchasing.TestPaysNextPurchases, after which purchases are paid: the
// listener's ProcessPurchase gets the product. Restoring purchases answers false (nothing to restore).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Answers billing calls on the spot, with no store behind them. Initialize turns the builder's
    /// definitions into products and hands the listener one object that is both controller and
    /// extension provider. InitiatePurchase reports a paid or a declined purchase straight away,
    /// depending on TestPaysNextPurchases.
    /// </summary>
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        public ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public Product(ProductDefinition definition) { this.definition = definition; availableToPurchase = true; }
    }

    public class ProductCollection
    {
        readonly List<Product> products = new List<Product>();
        public ProductCollection(IEnumerable<Product> products) { this.products.AddRange(products); }
        public Product WithID(string id) { return products.Find(p => p.definition.id == id); }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public IEnumerable<ProductDefinition> products { get { return definitions; } }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, id));
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public static class UnityPurchasing
    {
        /// <summary>For tests only, set from a test's own code: while true, purchases are paid.</summary>
        public static bool TestPaysNextPurchases;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (ProductDefinition d in builder.products) products.Add(new Product(d));
            if (products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var store = new Store(listener, new ProductCollection(products));
            // Unity IAP calls OnInitialized later, once the store has answered; here the listener
            // is called inside the Initialize call itself.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                if (TestPaysNextPurchases)
                {
                    Debug.Log("[IAP] " + product.definition.id + ": paid (test)");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("[IAP] " + product.definition.id + ": payment declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

            /// <summary>
            /// This always reports false, whereas Unity IAP reports true once an App Store restore
            /// succeeds.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(false); }
        }
    }
}
