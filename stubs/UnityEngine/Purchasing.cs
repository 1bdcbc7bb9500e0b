// Stand-in for Unity IAP (UnityEngine.Purchasing) with a store that lists the products asked for,
// without prices: nothing can be paid for here.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id) => (this.id, storeSpecificId) = (id, id);
		public string id { get; }
		public string storeSpecificId { get; }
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
		internal Product(string id) => (definition, metadata) = (new ProductDefinition(id), new ProductMetadata(id));
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
	}

	public class ProductCollection
	{
		internal ProductCollection(Product[] all) => this.all = all;
		public Product[] all { get; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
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
		/// <summary>
		/// The modules are ignored here; in Unity the module chooses which store is used.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		/// <summary>
		/// type is ignored here; Unity keeps it in the product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			_products.RemoveAll(p => p.definition.id == id);
			_products.Add(new Product(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Initialized next frame with exactly the builder's products.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(builder._products.ToArray());
			Engine.NextFrame(() => listener.OnInitialized(store, store));
		}
	}

	sealed class Store : IStoreController, IExtensionProvider
	{
		internal Store(Product[] products) => this.products = new ProductCollection(products);
		public ProductCollection products { get; }
	}
}
