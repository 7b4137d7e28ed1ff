// Stand-in for Unity In-App Purchasing (UnityEngine.Purchasing, .Extension, .Security) with its store.
// The store prices each product by its type and answers every purchase as declined; only the tests may
// set `UnityPurchasing.paid`, and then it delivers a receipt signed (HMAC-SHA256) with the tangle key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IStoreExtension
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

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

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                byStore[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder : IAppleConfiguration
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// There is no app receipt in this stub; on Apple the real configuration returns the app's
        /// base64 receipt.
        /// </summary>
        public string appReceipt => null;
        public bool canMakePayments => true;

        public static ConfigurationBuilder Instance(IPurchasingModule first, IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id, type));
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The per-store ids are dropped and only the product id is kept; the real builder uses
            // them to map the id to each store's own product id.
            return AddProduct(id, type);
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Every product is purchasable in this stub; in the real API this is false when the store
        /// does not offer the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(string id, ProductType type)
        {
            definition = new ProductDefinition { id = id, type = type };
            metadata = new ProductMetadata { localizedPriceString = UnityPurchasing.prices[type] };
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        // The store's price list: one localized price per product type.
        internal static readonly Dictionary<ProductType, string> prices = new Dictionary<ProductType, string>
        {
            { ProductType.Consumable, "$0.99" },
            { ProductType.NonConsumable, "$2.99" },
            { ProductType.Subscription, "$3.99" }
        };

        internal static bool paid;
        internal static int transactions;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, new ProductCollection(builder.products));
            // Initialisation always succeeds on the next frame, so OnInitializeFailed is never
            // called here. The real service calls it when purchasing is unavailable or no product
            // can be fetched.
            Engine.Later(() => listener.OnInitialized(store, store));
        }

        internal static void Reset()
        {
            paid = false;
            transactions = 0;
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            Engine.Later(() =>
            {
                if (!UnityPurchasing.paid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "T" + ++UnityPurchasing.transactions;
                product.receipt = CrossPlatformValidator.Sign(product.definition.id, product.transactionID, DateTime.UtcNow, Application.identifier);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Nothing is restored: the callback gets true with no ProcessPurchase calls. On Apple,
            // the real RestoreTransactions calls ProcessPurchase for each owned non-consumable
            // before the callback.
            Engine.Later(() => callback(true));
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return Encoding.UTF8.GetBytes("stand-in google play store key");
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return Encoding.UTF8.GetBytes("stand-in apple app store key");
        }
    }

    public class IAPSecurityException : Exception
    {
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    class PurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
    }

    // A receipt is "store|productID|transactionID|ticks|signature"; the signature covers the other fields
    // and the app identifier, keyed by the store's tangle key (Apple's on Apple platforms, else Google Play's).
    public class CrossPlatformValidator
    {
        readonly byte[] googleKey, appleKey;
        readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            googleKey = googlePublicKey;
            appleKey = appleRootCert;
            appId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string receipt)
        {
            string[] f = (receipt ?? "").Split('|');
            if (f.Length == 5 && f[4] == Signature(f[0] == "AppleAppStore" ? appleKey : googleKey, f[0], f[1], f[2], f[3], appId))
            {
                return new IPurchaseReceipt[]
                {
                    new PurchaseReceipt { productID = f[1], transactionID = f[2], purchaseDate = new DateTime(long.Parse(f[3]), DateTimeKind.Utc) }
                };
            }
            throw new IAPSecurityException();
        }

        internal static string Sign(string productId, string transactionId, DateTime date, string appId)
        {
            bool apple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
            string store = apple ? "AppleAppStore" : "GooglePlay";
            string ticks = date.Ticks.ToString();
            string sig = Signature(apple ? AppleTangle.Data() : GooglePlayTangle.Data(), store, productId, transactionId, ticks, appId);
            return string.Join("|", store, productId, transactionId, ticks, sig);
        }

        static string Signature(byte[] key, string store, string productId, string transactionId, string ticks, string appId)
        {
            byte[] data = Encoding.UTF8.GetBytes(string.Join("|", store, productId, transactionId, ticks, appId));
            return Convert.ToHexString(HMACSHA256.HashData(key, data));
        }
    }
}
