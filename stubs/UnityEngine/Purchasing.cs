// Stand-in for Unity IAP (UnityEngine.Purchasing) with a store that lists the products asked for,
// without prices, and declines every purchase: nothing can be paid for here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable, NonConsumable, Subscription
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable, NoProductsAvailable, AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
	}

	public enum PurchaseProcessingResult
	{
		Complete, Pending
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, ProductType type) => (this.id, storeSpecificId, this.type) = (id, id, type);
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	// The store gives no details: title = id, price 0, texts empty.
	public class ProductMetadata
	{
		internal ProductMetadata(string title) => localizedTitle = title;
		public string localizedTitle { get; }
		public string localizedDescription => "";
		public decimal localizedPrice => 0;
		public string localizedPriceString => "";
		public string isoCurrencyCode => "";
	}

	public class Product
	{
		internal Product(string id, ProductType type) => (definition, metadata) = (new ProductDefinition(id, type), new ProductMetadata(id));
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		internal ProductCollection(Product[] all) => this.all = all;
		public Product[] all { get; }
		public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) => purchasedProduct = product;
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
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> _products = new List<Product>();
		ConfigurationBuilder() { }
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			_products.RemoveAll(p => p.definition.id == id);
			_products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Initialized next frame with exactly the builder's products.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder._products.ToArray());
			Engine.NextFrame(() => listener.OnInitialized(store, store));
		}
	}

	sealed class Store : IStoreController, IExtensionProvider
	{
		readonly IStoreListener _listener;

		internal Store(IStoreListener listener, Product[] products) => (_listener, this.products) = (listener, new ProductCollection(products));
		public ProductCollection products { get; }

		// Always declined, on the next frame.
		public void InitiatePurchase(string productId)
		{
			Product product = products.WithID(productId);
			Debug.Log("Store: purchase of " + productId + " declined");
			Engine.NextFrame(() => _listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined));
		}
	}
}
