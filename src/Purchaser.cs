using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Stays alive across scenes to register store products, start purchases, and grant hints when
/// purchases are processed.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a controller from an earlier initialization lets Start skip setup.
    /// </summary>
    public static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public IAPItem[] iapItems;

	public static Purchaser instance;
    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable, non-consumable, and subscription products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store. Except, for illustration purposes, the 
    // kProductIDSubscription - it has custom Apple and Google identifiers. We declare their store-
    // specific mapping to Unity Purchasing's AddProduct, below.
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription =   "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 
	/// <summary>
	/// Slots 0 to 3 follow the order of the four hint product IDs read in OnInitialized.
	/// </summary>
	public string[] itemPrice=new string[4];

    void Awake(){
		instance = this;
		// Kept across scene loads so store callbacks still reach a live listener.
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Initialization is skipped once a controller already exists.
	/// </summary>
	void Start(){
		itemPrice[0]="1233456";
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

    public void InitializePurchasing() 
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        // Continue adding the non-consumable product.
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        // And finish adding the subscription product. Notice this uses store-specific IDs, illustrating
        // if the Product ID was configured differently between Apple and Google stores. Also note that
        // one uses the general kProductIDSubscription handle inside the game - the store-specific IDs 
        // must only be referenced here. 
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
				{ kProductNameAppleSubscription, AppleAppStore.Name },
                { kProductNameGooglePlaySubscription, GooglePlay.Name },
            });
		// iapItems must be assigned; a null array throws here before Initialize is called.
		foreach (IAPItem item in iapItems) {
			builder.AddProduct (item.productID,item.productType);
		}

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


	/// <summary>
	/// index must be within iapItems, or this throws IndexOutOfRangeException.
	/// </summary>
	public void BuyProduct(int index){
		BuyProductID (iapItems[index].productID);
	}

    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        // Notice how we use the general product identifier in spite of this ID being mapped to
        // custom store-specific identifiers above.
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// Failures are only logged, so callers get no signal when nothing was started.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailzation.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration, typically accessed through a button labeled "Restore Purchases".
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

		// WithID returns null for an ID missing from the catalog. Each of these four must
		// therefore be registered through iapItems, or this throws before the prices are filled.
		itemPrice[0]=m_StoreController.products.WithID("com.wordgalaxy.20hints").metadata.localizedPriceString.ToString();
		itemPrice[1]=m_StoreController.products.WithID("com.wordgalaxy.50hints").metadata.localizedPriceString.ToString();
		itemPrice[2]=m_StoreController.products.WithID("com.wordgalaxy.100hints").metadata.localizedPriceString.ToString();
		itemPrice[3]=m_StoreController.products.WithID("com.wordgalaxy.250hints").metadata.localizedPriceString.ToString();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Returning Complete marks the transaction finished, so the hints below are granted once per
    /// delivered transaction.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		IAPItem purchasedItem = null;
        // Find the configured item matching the purchased product.
        foreach(IAPItem item in iapItems){
			// If several items share an ID, the last match wins.
			if (String.Equals(args.purchasedProduct.definition.id, item.productID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				purchasedItem = item;
			}
		}

		// Unknown products are still confirmed and grant nothing.
		if (purchasedItem == null)
		{
			return PurchaseProcessingResult.Complete;
		}

		if (purchasedItem.productType == ProductType.Consumable)
		{
			// Stays 0 for a consumable that matches none of the four packs. The ad flags below are
			// still set for it.
			int hintsAdded = 0;
			if (purchasedItem.productID == "com.wordgalaxy.20hints")
			{
				PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 20);
				hintsAdded = 20;
			}
			if (purchasedItem.productID == "com.wordgalaxy.50hints")
			{
				PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 50);
				hintsAdded = 50;
			}
			if (purchasedItem.productID == "com.wordgalaxy.100hints")
			{
				PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 100);
				hintsAdded = 100;
			}
			if (purchasedItem.productID == "com.wordgalaxy.250hints")
			{
				PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 250);
				hintsAdded = 250;
			}
			// Any consumable purchase also stops the banner, with the flag stored in PlayerPrefs.
			PlayerPrefs.SetInt("AdClicked",1);
			AdmobAdController.adClicked=1;
			AdmobAdController.Instance.StopShowingBanner();
			NotificationBar.SharedNotificationBar.ShowNotification("You received " + hintsAdded + " hints!", null);
		}
		else if (purchasedItem.productType == ProductType.Subscription)
		{
			// Reached only for subscriptions. iapItems needs at least nine entries, or indexing
			// throws.
			if (purchasedItem.productID.Equals(iapItems[8].productID))
			{
				var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
				var appleConfig = builder.Configure<IAppleConfiguration>();
				if (!String.IsNullOrEmpty(appleConfig.appReceipt))
				{
					Debug.Log(appleConfig.appReceipt);
					// An invalid Base64 receipt throws FormatException here.
					var bytes = Convert.FromBase64String(appleConfig.appReceipt);
					var appleReceipt = new UnityEngine.Purchasing.Security.AppleValidator(UnityEngine.Purchasing.Security.AppleTangle.Data()).Validate(bytes);
				}
			}
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Is useful when saving purchased products to a database.
		return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
