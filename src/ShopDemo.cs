/*
 * Handles in-app purchase of one coin pack through the OpenIAB plugin. Awake subscribes the store
 * callbacks and OnDestroy removes them. Start maps the SKU for Google Play and initialises the
 * plugin. When billing is reported as supported, the inventory is queried and any coin pack
 * already owned is consumed. PurchaseKit buys the pack, and a successful purchase is consumed too.
 * Coins are credited through TitleScreen only when a consume succeeds. When hasLogs is set, each
 * step writes a status line to a TextMesh.
 */
using OnePF;
using System;
using UnityEngine;

public class ShopDemo : MonoBehaviour
{
	public bool _processingPayment;
	public bool hasLogs;
	public GameObject logText;
	private const int OFFSET = 5;
	private const int BUTTON_WIDTH = 200;
	private const int BUTTON_HEIGHT = 80;
	private const int SIDE_BUTTON_WIDTH = 140;
	private const int SHOP_BUTTON_HEIGHT = 60;
	private const int WINDOW_WIDTH = 400;
	private const int WINDOW_HEIGHT = 320;
	private const int FONT_SIZE = 24;
	/// <summary>
	/// The same string serves as both the local and the Google Play SKU.
	/// </summary>
	public const string COINS_KIT = "coins2000";
	private const string SLIDE_ME = "SlideME";
	public GameObject titleScreen;
	private bool _showShopWindow;
	private String _popupText = String.Empty;

	private void Awake()
    {
		// Subscribing in Awake means the handlers exist before Start calls init, which raises the
		// billing events.
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;


		// With logging off, the text is cleared once here, and every later status message is
		// skipped.
		if(!hasLogs)
			SetLogText("");
		
    }
	
	void SetLogText(String s)
    {
		logText.GetComponent<TextMesh>().text = s;
    }

	// Use this for initialization
	private void Start ()
    {
        // Map local sku to store sku
        OpenIAB.mapSku(COINS_KIT, OpenIAB_Android.STORE_GOOGLE, COINS_KIT);

        // Configure OpenIAB-Unity plugin
        var options = new Options();
        options.checkInventory = true;
        options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
        options.storeKeys[OpenIAB_Android.STORE_GOOGLE] = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        // Initializing OpenIAB-Unity plugin
        OpenIAB.init(options);
	}

	// Clean up event handlers
	private void OnDestroy()
    {
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
	}

	private bool VerifyDeveloperPayload(string developerPayload)
    {
		return true;
	}

	private void OnBillingSupported()
    {
		// The query runs only after billing is confirmed, and it asks only about the coin pack.
		OpenIAB.queryInventory(new[]{COINS_KIT});
		if(hasLogs)
			SetLogText("Billing is supported");
	}
	
	private void OnBillingNotSupported(string error)
    {
		if(hasLogs)
			SetLogText("Billing not supported");
	}

	/// <summary>
	/// Raises the query inventory succeeded event.
	/// First find out if the user already owns items. 
	/// If he does, take those items and put them into consumable inventory,
	/// because in this example COINS_KIT item can be consumed multiple times.
	/// </summary>
	/// <param name='inventory'>
	/// Inventory.
	/// </param>
	private void OnQueryInventorySucceeded(Inventory inventory)
    {
		Purchase coinsPurchase = inventory.GetPurchase(COINS_KIT);
		if(hasLogs)
			SetLogText("Query inventory succeeded" + (coinsPurchase != null ? coinsPurchase.Sku : String.Empty));

		if(coinsPurchase != null && VerifyDeveloperPayload(coinsPurchase.DeveloperPayload))
        {
			// A pack that is owned but not yet consumed is consumed here. Its coins then arrive
			// through OnConsumePurchaseSucceeded, the same path as a new purchase.
			OpenIAB.consumeProduct(inventory.GetPurchase(COINS_KIT));
			if(hasLogs)
				SetLogText("Consume item");
		}
	}

	private void OnQueryInventoryFailed(string error)
    {
		if(hasLogs)
			SetLogText("Query inventory failed");
	}

	private void OnPurchaseSucceded(Purchase purchase)
    {
		if(hasLogs)
			SetLogText("Purchase succeded");

		if(!VerifyDeveloperPayload(purchase.DeveloperPayload))
			return;

		// Only the coin pack is consumed; for any other SKU, the handler only clears the payment
		// flag.
		switch (purchase.Sku)
        {
			case COINS_KIT:
			if(hasLogs)
				SetLogText("Purchase succeded - consume item");
			OpenIAB.consumeProduct(purchase);
			break;
		}
		// The flag is cleared before the consume result arrives, and the consume handlers clear it
		// again.
		_processingPayment = false;
	}

	private void OnPurchaseFailed(int errorCode, string error)
    {
		_processingPayment = false;
		if(hasLogs)
			SetLogText("Purchase failed");
	}

	private void OnConsumePurchaseSucceeded(Purchase purchase)
    {
      
		_processingPayment = false;

		// Coins are credited only here, so a purchase whose consume fails adds no coins.
		titleScreen.GetComponent<TitleScreen>().GetPurchaseCoins();
		if(hasLogs)
			SetLogText("Consume purchase succeded");
	}

	private void OnConsumePurchaseFailed(string error)
    {
		_processingPayment = false;
		if(hasLogs)
			SetLogText("Consume purchase failed");
	}

	private void OnTransactionRestored(string sku)
    {
		if(hasLogs)
			SetLogText("Transaction restored");
	}

	private void OnRestoreSucceeded()
    {
		if(hasLogs)
			SetLogText("Transaction restored successfully");
	}

	private void OnRestoreFailed(string error)
    {
		if(hasLogs)
			SetLogText("Transaction restored failed");
	}
	
	public void PurchaseKit()
    {
        // The flag stays set until a purchase or consume handler clears it; an empty developer
        // payload is sent.
        _processingPayment = true;
        OpenIAB.purchaseProduct(COINS_KIT, String.Empty);
    }
}
