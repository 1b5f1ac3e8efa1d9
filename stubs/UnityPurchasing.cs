// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that cannot be reached here. The
// store holds the products that the builder was given, all available, and every purchase answers
// unpaid; only a test's own call (paid) makes it pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {

	public enum ProductType {
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult {
		Complete
	}

	public enum PurchaseFailureReason {
		PaymentDeclined
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable
	}

	public class ProductDefinition {
		public string id, storeSpecificId;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection {
		internal List<Product> all = new List<Product> ();

		public Product WithID (string id) {
			return all.FirstOrDefault (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public interface IExtensionProvider {
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance () {
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder {
		internal ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule first) {
			return new ConfigurationBuilder ();
		}

		/// <summary>
		/// The product type is ignored in this stub, unlike Unity IAP, whose product definitions
		/// keep it.
		/// </summary>
		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			products.all.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing {
		// Set only by a test's own call: the store then pays.
		internal static bool paid;

		/// <summary>
		/// OnInitialized runs at once, before Initialize returns, and OnInitializeFailed is never
		/// called here; in Unity IAP the listener hears later, once the store answers.
		/// </summary>
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			listener.OnInitialized (new Store { listener = listener, products = builder.products }, new Store ());
		}

		class Store : IStoreController, IExtensionProvider {
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product) {
				if (paid) {
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				} else {
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
