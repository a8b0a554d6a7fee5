// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Security): the store. No
// network and no payments: Initialize answers at once with every product the builder added, no price is
// made up (every price is empty), and every purchase is declined
// unless a test's own call sets UnityPurchasing.Pays. Apple restore finds nothing; receipts are never decoded.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public sealed class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it depends on what the store reports for the
        /// product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public sealed class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>Store-specific product ids, by id.</summary>
    public sealed class IDs : Dictionary<string, string> { }

    public sealed class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public interface IAppleConfiguration
    {
        string appReceipt { get; }
    }

    public sealed class ConfigurationBuilder
    {
        sealed class AppleConfiguration : IAppleConfiguration
        {
            public string appReceipt { get { return ""; } }
        }

        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store IDs argument is ignored and storeSpecificId is always the plain id. Unity
            // IAP instead uses the id listed for the current store when one is given.
            products.all.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = id },
                metadata = new ProductMetadata { localizedPriceString = "" }
            });
            return this;
        }

        public T Configure<T>()
        {
            object config = new AppleConfiguration();
            return config is T ? (T)config : default(T);
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by a test's own call: when true a purchase is paid (ProcessPurchase) instead of declined.</summary>
        public static bool Pays;

        static UnityPurchasing()
        {
            Engine.Resetting += () => Pays = false;
        }

        sealed class Controller : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                // Unity IAP would hand the purchase to the store. Here ProcessPurchase or
                // OnPurchaseFailed is called at once, before InitiatePurchase returns.
                if (Pays) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        sealed class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() { object e = this; return e is T ? (T)e : default(T); }

            /// <summary>Nothing to restore: calls back with true and nothing else.</summary>
            public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(true); }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized runs at once, before Initialize returns, where Unity IAP calls back
            // only after the store answers.
            listener.OnInitialized(new Controller { listener = listener, products = builder.products }, new Extensions());
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>No key material: Data is empty.</summary>
    public static class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    /// <summary>Decodes nothing: Validate returns no receipt.</summary>
    public sealed class AppleValidator
    {
        public AppleValidator(byte[] appleRootCertificate) { }

        /// <summary>
        /// Always null and never throws, where Unity IAP's AppleValidator parses the receipt and
        /// throws on one that is not valid.
        /// </summary>
        public object Validate(byte[] receiptData) { return null; }
    }
}
