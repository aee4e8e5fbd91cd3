// Stand-in for Unity IAP (namespaces UnityEngine.Purchasing and UnityEngine.Purchasing.Security), the
// billing service: only the members the game calls. No store is reached: products have no price, and
// every purchase is declined unless a test switches UnityPurchasing.ApprovePurchases on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    /// <summary>A product's id in each store, filled by a collection initializer; the stand-in reaches no store, so it keeps none.</summary>
    public class IDs : IEnumerable
    {
        public void Add(string id, params string[] stores)
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield break;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new Product(new ProductDefinition(id)));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        /// <summary>Empty: no store lists the products, so none has a price.</summary>
        public string localizedPriceString { get; private set; }

        internal ProductMetadata()
        {
            localizedPriceString = string.Empty;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>The product with that id, or null when there is none.</summary>
        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Set only by tests. False (the default): every purchase is declined with PaymentDeclined.
        /// True: every purchase is approved and handed to the listener's ProcessPurchase.
        /// </summary>
        public static bool ApprovePurchases;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener, new ProductCollection(new List<Product>(builder.products)));
            listener.OnInitialized(controller, new ExtensionProvider());
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.ApprovePurchases)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    internal class AppleExtensions : IAppleExtensions
    {
        /// <summary>No purchase waits for a parent's approval here, so the callback is never called.</summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }
    }

    internal class ExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions apple = new AppleExtensions();

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (apple is T)
            {
                return (T)(object)apple;
            }
            return default(T);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>Stands in for the generated Google Play key file: no key is made, so the data is empty.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    /// <summary>Stands in for the generated Apple root certificate file: no certificate is made, so the data is empty.</summary>
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    /// <summary>Receipt validator; the game only builds it (its Validate call is compiled only on devices).</summary>
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }
    }
}
