// Stand-in for the OpenIAB billing plugin (OnePF). No store is reached and nothing is sold: every
// purchase fails as unpaid. Only a test's own call to MarkPaidForTest lets a SKU's purchase succeed.
// As in the plugin, answers come back as events on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options
	{
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku { get; internal set; }
		public string DeveloperPayload { get; internal set; }
	}

	public class Inventory
	{
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();
		public Purchase GetPurchase(string sku) => purchases.TryGetValue(sku, out Purchase p) ? p : null;
	}

	public static class OpenIAB
	{
		static readonly HashSet<string> paid = new HashSet<string>();

		public static void MarkPaidForTest(string sku, bool isPaid)
		{
			if (isPaid) paid.Add(sku);
			else paid.Remove(sku);
		}

		/// <summary>
		/// The arguments are ignored here, while the plugin records the store SKU mapping.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }

		/// <summary>
		/// Billing is always reported as supported and the options are ignored, while the plugin
		/// reports what the store allows.
		/// </summary>
		public static void init(Options options) => OpenIABEventManager.Post(() => OpenIABEventManager.BillingSupported());

		// Consumed purchases are all there is, so the inventory holds nothing owned.
		public static void queryInventory(string[] skus) => OpenIABEventManager.Post(() => OpenIABEventManager.QueryInventorySucceeded(new Inventory()));

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (paid.Contains(sku))
				OpenIABEventManager.Post(() => OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku, DeveloperPayload = developerPayload }));
			else
				OpenIABEventManager.Post(() => OpenIABEventManager.PurchaseFailed(-1005, "Purchase not paid"));
		}

		public static void consumeProduct(Purchase purchase) => OpenIABEventManager.Post(() => OpenIABEventManager.ConsumePurchaseSucceeded(purchase));
	}

	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		static GameObject instance;
		static readonly Queue<Action> answers = new Queue<Action>();

		internal static void Post(Action answer)
		{
			if (instance == null)
			{
				// Answers meant for a manager that is gone are dropped with it.
				answers.Clear();
				instance = new GameObject("OpenIABEventManager");
				instance.AddComponent<OpenIABEventManager>();
				DontDestroyOnLoad(instance);
			}
			answers.Enqueue(answer);
		}

		void Update()
		{
			for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
		}

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void QueryInventorySucceeded(Inventory inventory) => queryInventorySucceededEvent?.Invoke(inventory);
		internal static void PurchaseSucceeded(Purchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
		internal static void PurchaseFailed(int errorCode, string error) => purchaseFailedEvent?.Invoke(errorCode, error);
		internal static void ConsumePurchaseSucceeded(Purchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
	}
}
