// Stand-in for Unity IAP (UnityEngine.Purchasing) with an app store that lists the products asked
// for, without prices, and declines every purchase (nothing can be paid for here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
			this.type = type;
		}
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	/// <summary>What the store tells about a product; this store gives only the id as title.</summary>
	public class ProductMetadata
	{
		internal ProductMetadata(string title) { localizedTitle = title; }
		public string localizedTitle { get; }
		public string localizedDescription { get; } = "";
		public decimal localizedPrice { get; }
		public string localizedPriceString { get; } = "";
		public string isoCurrencyCode { get; } = "";
	}

	public class Product
	{
		internal Product(string id, ProductType type)
		{
			definition = new ProductDefinition(id, type);
			metadata = new ProductMetadata(id);
		}
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		readonly Product[] _all;
		internal ProductCollection(Product[] all) { _all = all; }
		public Product[] all { get { return (Product[])_all.Clone(); } }
		public Product WithID(string id) { return Array.Find(_all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() { return _instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> _products = new List<Product>();
		ConfigurationBuilder() { }
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			_products.RemoveAll(p => p.definition.id == id);
			_products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Initializes on the next frame with exactly the builder's products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreStandIn store = new StoreStandIn(listener, builder._products.ToArray());
			Engine.NextFrame(() => listener.OnInitialized(store, store));
		}
	}

	sealed class StoreStandIn : IStoreController, IExtensionProvider
	{
		readonly IStoreListener _listener;

		internal StoreStandIn(IStoreListener listener, Product[] products)
		{
			_listener = listener;
			this.products = new ProductCollection(products);
		}
		public ProductCollection products { get; }

		/// <summary>Always declined (on the next frame): PaymentDeclined, or ProductUnavailable for an unknown id.</summary>
		public void InitiatePurchase(string productId)
		{
			Product product = products.WithID(productId);
			Debug.Log("Store: purchase of " + productId + " declined");
			Engine.NextFrame(() => _listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined));
		}
	}
}
