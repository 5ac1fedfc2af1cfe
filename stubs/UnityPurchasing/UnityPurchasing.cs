// Stand-in for Unity IAP (UnityEngine.Purchasing): initializing answers OnInitialized on the next
// frame with the products added; a purchase answers on a later frame, always unpaid
// (OnPurchaseFailed with PaymentDeclined). Only a test's own call to PayNextPurchaseForTest makes
// the next purchase answer ProcessPurchase instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined, DuplicateTransaction }
	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool payNext;

		/// <summary>Tests only: the next purchase is paid.</summary>
		public static void PayNextPurchaseForTest() { payNext = true; }

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product)
			{
				bool paid = payNext;
				payNext = false;
				Host.Later(() =>
				{
					if (paid)
						listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
					else
						listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}, 2);
			}

			/// <summary>
			/// Always null here, while Unity IAP returns the store's extension, so code asking for
			/// IAppleExtensions gets null.
			/// </summary>
			public T GetExtension<T>() { return default(T); }
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			Host.Later(() => listener.OnInitialized(store, store));
		}
	}
}
