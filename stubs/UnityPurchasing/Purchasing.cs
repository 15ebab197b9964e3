// Stand-in for Unity IAP (UnityEngine.Purchasing), with just what IAPPurchaserManager calls. No
// store is reachable here: every purchase fails as unpaid, unless a test's own call to
// ApproveNextPurchase lets the next one through.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Mimics the Unity IAP types that purchase code calls: Initialize hands the listener a
    /// controller at once, and buying a registered product is declined unless ApproveNextPurchase
    /// was set.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, ProductUnavailable, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly System.Collections.Generic.List<string> products = new System.Collections.Generic.List<string>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(id); return this; }
    }

    public static class UnityPurchasing
    {
        // Test-only: lets the next purchase through; only the tests can set it.
        internal static bool ApproveNextPurchase;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Unity IAP reports initialization later, once the store answers; this stub calls
            // OnInitialized right away, inside Initialize, and passes null extensions.
            listener.OnInitialized(new StoreController { listener = listener, builder = builder }, null);
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ConfigurationBuilder builder;

            public void InitiatePurchase(string productId)
            {
                Product product = new Product { definition = new ProductDefinition { id = productId } };
                bool paid = ApproveNextPurchase;
                ApproveNextPurchase = false;
                if (!builder.products.Contains(productId)) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
