// Stand-in for Unity's SceneManagement, JsonUtility and services (Advertisements, Analytics, Purchasing),
// and the imported-only namespaces: written for this project, not Unity's code. An ad is ready and watched to the end
// unless a test's own call takes it away; the store answers "unpaid" unless a test's own call says otherwise.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool adReady = true;
		/// <summary>For a test's own call only: makes no ad ready (false), or an ad ready again, watched to the end when shown.</summary>
		public static void SetAdReadyForTest(bool ready) { adReady = ready; }
		public static void Initialize(string gameId) { }
		public static bool IsReady(string placementId) { return adReady; }
		public static void Show(string placementId) { Show(placementId, null); }
		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Report(adReady ? "ad shown: " + placementId : "no ad: " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(adReady ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}

namespace UnityEngine.Analytics
{
	public class AnalyticsTracker : MonoBehaviour
	{
		public string eventName = "";
		public void TriggerEvent() { Engine.Report("analytics: " + eventName); }
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public class Product
	{
		public string id { get; internal set; }
		public bool availableToPurchase = true;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		Product WithID(string id);
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance() { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new Product { id = id }); return this; }
	}

	/// <summary>The store: unpaid and nothing owned, unless a test's own call makes it answer paid.</summary>
	public static class UnityPurchasing
	{
		static bool answerPaid;
		static readonly HashSet<string> owned = new HashSet<string>();

		/// <summary>For a test's own call only.</summary>
		public static void SetAnswerPaidForTest(bool paid) { answerPaid = paid; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new Store(listener, builder.products), new Store(listener, builder.products));
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			readonly List<Product> products;
			public Store(IStoreListener listener, List<Product> products) { this.listener = listener; this.products = products; }
			public Product WithID(string id) { return products.Find(p => p.id == id); }
			public void InitiatePurchase(Product product)
			{
				Engine.Report("store: " + product.id + (answerPaid ? " paid" : " unpaid"));
				if (!answerPaid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
				owned.Add(product.id);
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			public void RestoreTransactions(Action<bool> callback)
			{
				Engine.Report("store: restore " + (owned.Count == 0 ? "nothing" : string.Join(",", owned)));
				foreach (var p in products)
					if (owned.Contains(p.id)) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
				callback(true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security { }
namespace UnityEngine.Networking { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
