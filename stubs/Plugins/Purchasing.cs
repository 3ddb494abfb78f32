// Stand-in for Unity IAP, a billing service, which answers unpaid: products are those added,
// priced 0 with no currency, and every purchase fails as declined. Only a test's own call of the
// listener's ProcessPurchase makes a purchase succeed.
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

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public class IDs : IEnumerable
	{
		Dictionary<string, string> _storeIds = new Dictionary<string, string> ();

		public void Add (string id, params string[] stores)
		{
			foreach (string store in stores)
				_storeIds [store] = id;
		}

		public IEnumerator GetEnumerator ()
		{
			return _storeIds.GetEnumerator ();
		}
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string isoCurrencyCode = string.Empty;
		public decimal localizedPrice;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata ();
		public bool availableToPurchase = true;
		public string receipt;
	}

	public class ProductCollection
	{
		internal List<Product> _products = new List<Product> ();

		public Product WithID (string id)
		{
			return _products.Find (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		/// <summary>
		/// Host side: made by a test, as billing would.
		/// </summary>
		public PurchaseEventArgs (Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase (string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed (InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);

		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection _products = new ProductCollection ();

		public static ConfigurationBuilder Instance (IPurchasingModule first)
		{
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs)
		{
			// Only the id is kept, and the type and store ids are ignored; Unity IAP records them
			// in the product definition.
			_products._products.Add (new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { _listener = listener, products = builder._products };
			// OnInitialized is called at once, before Initialize returns, and OnInitializeFailed
			// never is; Unity IAP reports initialization later, asynchronously, and can fail.
			listener.OnInitialized (store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener _listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase (string productId)
			{
				_listener.OnPurchaseFailed (products.WithID (productId), PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
