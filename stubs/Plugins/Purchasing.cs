// Stand-in for Unity IAP (billing). Initialize builds the products for the Google Play store and
// reports them; a purchase answers unpaid (OnPurchaseFailed) unless a test's own call to
// StoreStandIn.PayNextPurchase made the next one paid, which then reaches ProcessPurchase with a
// receipt and a fresh transaction id. A product not available to purchase fails at once, inside
// InitiatePurchase. Confirmations are logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only Consumable exists in this stub, while Unity IAP also has NonConsumable and
    /// Subscription.
    /// </summary>
    public enum ProductType { Consumable }
    /// <summary>
    /// Only Pending exists in this stub; Unity IAP also has Complete, which finishes the
    /// transaction at once.
    /// </summary>
    public enum PurchaseProcessingResult { Pending }
    /// <summary>
    /// This stub reports only these two reasons, while Unity IAP has more, such as PaymentDeclined
    /// and DuplicateTransaction.
    /// </summary>
    public enum PurchaseFailureReason { UserCancelled, ProductUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum FakeStoreUIMode { StandardUser }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }
    public interface IExtensionProvider { T GetExtension<T>(); }
    public interface IAppleExtensions { void RegisterPurchaseDeferredListener(Action<Product> callback); }
    public interface IMicrosoftConfiguration { bool useMockBillingSystem { get; set; } }

    public class ProductDefinition { public string id; public string storeSpecificId; public ProductType type; }
    /// <summary>
    /// The metadata is fixed in this stub: currency JPY, price 0 and an empty price string. Unity
    /// IAP fills these from the store.
    /// </summary>
    public class ProductMetadata
    {
        public string localizedTitle, localizedDescription, isoCurrencyCode = "JPY", localizedPriceString = string.Empty;
        public decimal localizedPrice;
    }
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string receipt;
        public string transactionID;
    }
    public class ProductCollection { public Product[] all; }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, string store) { byStore[store] = id; }
        internal string For(string store) { string id; return byStore.TryGetValue(store, out id) ? id : null; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class StandardPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode;
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public T Configure<T>() { return (T)(object)new StoreStandIn(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The Google Play id is always chosen here, falling back to the product id, whatever
            // store the build targets. Unity IAP uses the id for the active store.
            var p = new Product { definition = new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs.For(GooglePlay.Name) ?? id } };
            p.metadata.localizedTitle = id;
            products.Add(p);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreStandIn { listener = listener, catalogue = new ProductCollection { all = builder.products.ToArray() } };
            // Initialization always succeeds on the next frame, so OnInitializeFailed is never
            // called. Unity IAP can report a failure.
            Engine.Defer(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The store the stand-in plays (Google Play).</summary>
    public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions, IMicrosoftConfiguration
    {
        static bool nextPaid;
        internal IStoreListener listener;
        internal ProductCollection catalogue;

        /// <summary>Makes the next purchase a paid one; only tests call this.</summary>
        public static void PayNextPurchase() { nextPaid = true; }
        internal static void Reset() { nextPaid = false; }

        public bool useMockBillingSystem { get; set; }
        public ProductCollection products { get { return catalogue; } }
        public T GetExtension<T>() { return (T)(object)this; }
        /// <summary>
        /// The callback is ignored, so a deferred (Ask to Buy) purchase is never reported.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

        public void InitiatePurchase(Product product)
        {
            if (!product.availableToPurchase) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
            bool paid = nextPaid;
            nextPaid = false;
            Engine.Defer(() =>
            {
                if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled); return; }
                product.transactionID = "GPA." + Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + product.definition.storeSpecificId + "\"}";
                // The value that ProcessPurchase returns is ignored here. In Unity IAP that value
                // decides whether the transaction finishes or waits for ConfirmPendingPurchase.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            // This only logs, while Unity IAP finishes the pending transaction with the store.
            Engine.Log("store: confirmed " + product.definition.storeSpecificId + " " + product.transactionID);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception { }
}
