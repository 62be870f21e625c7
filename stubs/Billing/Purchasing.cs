// Stand-in for Unity In-App Purchasing (UnityEngine.Purchasing and UnityEngine.Purchasing.Security), written from this
// game's calls: its shop scripts name the two namespaces and buy through its own purchase monitor, which sits on the
// usual flow (a ConfigurationBuilder of products, UnityPurchasing.Initialize with an IStoreListener, the controller's
// InitiatePurchase, ProcessPurchase or OnPurchaseFailed). Billing is not rebuilt: this is a plain stand-in that
// answers unpaid. The store initialises (on the next frame) and lists the products as available, with no price and no
// receipt; a purchase attempt fails on the next frame with PaymentDeclined. Only a test's own call,
// StandIn.Billing.TestPaid(productId), makes the next attempt on that one product succeed (ProcessPurchase with a
// receipt). No start, setting or environment variable turns it on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }

    public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled,
        PaymentDeclined, DuplicateTransaction, Unknown,
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => _instance;
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId ?? id;
            this.type = type;
        }

        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Title and description are empty as well as the price; Unity IAP fills these fields from
        /// the store's product data.
        /// </summary>
        public string localizedPriceString { get; } = "";
        public string localizedTitle { get; } = "";
        public string localizedDescription { get; } = "";
        public string isoCurrencyCode { get; } = "";
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => true;
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    public class ProductCollection
    {
        readonly List<Product> _products;

        internal ProductCollection(IEnumerable<Product> products) { _products = products.ToList(); }

        public Product[] all => _products.ToArray();
        public Product WithID(string id) => _products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        /// <summary>
        /// The modules passed in are ignored, so no store is chosen; in Unity IAP the module
        /// decides which store the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (_products.All(p => p.id != id)) _products.Add(new ProductDefinition(id, type));
            return this;
        }

        internal IEnumerable<ProductDefinition> Definitions => _products;
    }

    public static class UnityPurchasing
    {
        // The store answers on the next frame, as a real store answers later.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) throw new ArgumentNullException(nameof(listener));
            var controller = new StandInStoreController(listener, builder.Definitions.Select(d => new Product(d)));
            StandIn.Billing.NextFrame(() => listener.OnInitialized(controller, new StandInExtensions()));
        }
    }

    sealed class StandInExtensions : IExtensionProvider
    {
        /// <summary>
        /// Always returns default, which is null for the extension interfaces, whereas Unity IAP
        /// hands back the current store's extension objects.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension => default;
    }

    sealed class StandInStoreController : IStoreController
    {
        readonly IStoreListener _listener;
        Product _pending;

        internal StandInStoreController(IStoreListener listener, IEnumerable<Product> products)
        {
            _listener = listener;
            products = products.ToList();
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            if (product == null)
            {
                StandIn.Billing.NextFrame(() => _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            InitiatePurchase(product);
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                StandIn.Billing.NextFrame(() => _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (_pending != null)
            {
                StandIn.Billing.NextFrame(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            _pending = product;
            bool paid = StandIn.Billing.TakePaid(product.definition.id);
            StandIn.Billing.NextFrame(() =>
            {
                if (!paid)
                {
                    _pending = null;
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = StandIn.Billing.NewTransactionId();
                product.receipt = StandIn.Billing.Receipt(product);
                var result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
                if (result == PurchaseProcessingResult.Complete) _pending = null;
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (_pending == product) _pending = null;
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
        DateTime purchaseDate { get; }
    }

    // Accepts only the receipts this stand-in wrote for a test's paid purchase; anything else is invalid.
    public class CrossPlatformValidator
    {
        /// <summary>
        /// The Google key, Apple certificate and bundle id are all ignored here; the Unity
        /// validator uses them to check receipt signatures and the app's identity.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (!StandIn.Billing.TryReadReceipt(unityIAPReceipt, out var productId, out var transactionId, out var date))
                throw new IAPSecurityException("Invalid receipt.");
            return new IPurchaseReceipt[] { new StandInReceipt(productId, transactionId, date) };
        }

        sealed class StandInReceipt : IPurchaseReceipt
        {
            internal StandInReceipt(string productId, string transactionId, DateTime date)
            {
                productID = productId;
                transactionID = transactionId;
                purchaseDate = date;
            }

            public string productID { get; }
            public string transactionID { get; }
            public DateTime purchaseDate { get; }
        }
    }
}

namespace StandIn
{
    // The test-only switch of the billing stand-in, and its next-frame answers.
    public static class Billing
    {
        const string Store = "StandIn";
        static readonly HashSet<string> _paidNext = new HashSet<string>();
        static readonly Queue<Action> _answers = new Queue<Action>();
        static int _transactions;

        static Billing()
        {
            Engine.EarlyUpdate += Answer;
            Engine.Resetting += () => { _paidNext.Clear(); _answers.Clear(); _transactions = 0; };
        }

        // For tests only: the next purchase attempt on this product is paid (once).
        public static void TestPaid(string productId)
        {
            if (productId != null) _paidNext.Add(productId);
        }

        internal static bool TakePaid(string productId) => productId != null && _paidNext.Remove(productId);

        internal static void NextFrame(Action answer) => _answers.Enqueue(answer);

        internal static string NewTransactionId() => $"{Store}-{++_transactions}";

        internal static string Receipt(UnityEngine.Purchasing.Product product) =>
            System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string>
            {
                ["Store"] = Store,
                ["TransactionID"] = product.transactionID,
                ["ProductID"] = product.definition.id,
                ["PurchaseDate"] = DateTime.UtcNow.ToString("o"),
            });

        internal static bool TryReadReceipt(string receipt, out string productId, out string transactionId, out DateTime date)
        {
            productId = transactionId = null;
            date = default;
            if (string.IsNullOrEmpty(receipt)) return false;
            try
            {
                var fields = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(receipt);
                if (fields == null || !fields.TryGetValue("Store", out var store) || store != Store) return false;
                fields.TryGetValue("ProductID", out productId);
                fields.TryGetValue("TransactionID", out transactionId);
                if (fields.TryGetValue("PurchaseDate", out var d))
                    DateTime.TryParse(d, null, System.Globalization.DateTimeStyles.RoundtripKind, out date);
                return productId != null;
            }
            catch (System.Text.Json.JsonException)
            {
                return false;
            }
        }

        static void Answer()
        {
            int count = _answers.Count;   // answers queued while answering wait for the frame after
            for (int i = 0; i < count; i++)
            {
                var answer = _answers.Dequeue();
                try { answer(); } catch (Exception e) { Engine.Report(e); }
            }
        }
    }
}
