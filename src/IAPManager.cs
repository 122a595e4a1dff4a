/*
 * Sells four consumable coin boxes through Unity IAP and credits the player when a purchase
 * arrives. Awake publishes the instance, and Start asks Unity IAP to initialize unless a store
 * controller already exists. OnInitialized stores the controller and extensions in static fields,
 * and buying and restoring both refuse to run until that has happened. Each purchase result comes
 * back through ProcessPurchase, which adds cash points, reports an achievement, refreshes
 * SelectManager's shop UI and marks the purchase complete.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using static SocialManager;

public class IAPManager : MonoBehaviour, IStoreListener
{

	/// <summary>
	/// Reassigned by every Awake, so the most recently awakened component is the one exposed.
	/// </summary>
	public static IAPManager Instance { get; set; }
	/// <summary>
	/// Static, so it outlives this component. Start checks it so that a later instance does not
	/// initialize the store a second time.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Generic product IDs. They are used for purchase calls and for matching in ProcessPurchase;
	/// the store-specific IDs below are mapped to them.
	/// </summary>
	public static string SILVER_BOX = "silverbox";
	public static string GOLDEN_BOX = "goldenbox";
	public static string TURBO_BOX = "turbobox";
	public static string NITRO_BOX = "nitrobox";

	/// <summary>
	/// The Google Play IDs are the same strings as the generic IDs.
	/// </summary>
	public static string SILVER_BOX_AND = "silverbox";
	public static string GOLDEN_BOX_AND = "goldenbox";
	public static string TURBO_BOX_AND = "turbobox";
	public static string NITRO_BOX_AND = "nitrobox";

	/// <summary>
	/// On the Apple store, each ID carries a "cars" suffix.
	/// </summary>
	public static string SILVER_BOX_IOS = "silverboxcars";
	public static string GOLDEN_BOX_IOS = "goldenboxcars";
	public static string TURBO_BOX_IOS = "turboboxcars";
	public static string NITRO_BOX_IOS = "nitroboxcars";


	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (m_StoreController == null) {
			this.InitializePurchasing();
		}
	}

	/// <summary>
	/// Product Name / Product ID / Accepted Platform (If Applicable)
	/// </summary>
	public void InitializePurchasing()
	{
		// Checking here keeps a direct call from re-initializing once the controller and
		// extensions are set.
		if (this.IsInitialized()) return;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Each product is registered under its generic ID, and IDs maps it to the ID that each
		// named store uses.
		builder.AddProduct(SILVER_BOX, ProductType.Consumable, new IDs{
			{ SILVER_BOX_IOS, "AppleAppStore"},
			{ SILVER_BOX_AND, "GooglePlay"},
		});
		builder.AddProduct(GOLDEN_BOX, ProductType.Consumable, new IDs{
			{ GOLDEN_BOX_IOS, "AppleAppStore"},
			{ GOLDEN_BOX_AND, "GooglePlay"},
		});
		builder.AddProduct(TURBO_BOX, ProductType.Consumable, new IDs{
			{ TURBO_BOX_IOS, "AppleAppStore"},
			{ TURBO_BOX_AND, "GooglePlay"},
		});
		builder.AddProduct(NITRO_BOX, ProductType.Consumable, new IDs{
			{ NITRO_BOX_IOS, "AppleAppStore"},
			{ NITRO_BOX_AND, "GooglePlay"},
		});
		// Initialization is asynchronous. It answers later through OnInitialized or
		// OnInitializeFailed on this object.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// OnInitialized sets both fields together, so either null means initialization has not
		// succeeded yet.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuySilverBox()
	{
		this.BuyProductID(SILVER_BOX);
	}

	public void BuyGoldenBox()
	{
		this.BuyProductID(GOLDEN_BOX);
	}

	public void BuyTurboBox()
	{
		this.BuyProductID(TURBO_BOX);
	}

	public void BuyNitroBox()
	{
		this.BuyProductID(NITRO_BOX);
	}

	private void BuyProductID(string productId)
	{
		if (this.IsInitialized()) {
			// The lookup uses the generic ID. Unity IAP resolves the store-specific ID from the
			// mapping built in InitializePurchasing.
			Product product = m_StoreController.products.WithID(productId);
			if (product != null && product.availableToPurchase) {
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// Returns at once. The outcome arrives later through ProcessPurchase or
				// OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else {
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else {
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases()
	{
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// Restoring is only started on iPhone and macOS players. Other platforms only log a
		// message.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// The callback gets a success flag. Transactions that are restored are delivered again
			// through ProcessPurchase, which credits them like new purchases.
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
		}
		else {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}



	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Product IDs are compared ordinally against the generic IDs. The rewards are silver 3000,
	/// golden 7000, turbo 20000 and nitro 45000 cash points; for example, a golden box bought with
	/// 500 points leaves 7500. An unrecognized ID only logs a message, but it still refreshes the
	/// UI and returns Complete.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		var gM = GameStateManager.Instance;
		var aM = AchievementsManager.Instance;
		if (String.Equals(args.purchasedProduct.definition.id, SILVER_BOX, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			gM.CashPoints += 3000;
			aM.SilverBox(); // ACHIEVEMENT
		}
		else if (String.Equals(args.purchasedProduct.definition.id, GOLDEN_BOX, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			gM.CashPoints += 7000;
			aM.GoldenBox(); // ACHIEVEMENT
		}
		else if (String.Equals(args.purchasedProduct.definition.id, TURBO_BOX, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			gM.CashPoints += 20000;
			aM.TurboBox(); // ACHIEVEMENT
		}
		else if (String.Equals(args.purchasedProduct.definition.id, NITRO_BOX, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			gM.CashPoints += 45000;
			aM.NitroBox(); // ACHIEVEMENT
		}
		else 
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		SelectManager.Instance.OnItemBuy();
		// Complete tells Unity IAP the consumable has been delivered, so the store does not hand
		// it back again.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// The log shows the store-specific ID rather than the generic one.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
