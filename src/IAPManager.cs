using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class IAPManager : MonoBehaviour, IStoreListener
{
    static IAPManager _instance;
    /// <summary>
    /// Lazily returns the first IAPManager found in the scene; the result stays null if there is
    /// none.
    /// </summary>
    public static IAPManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IAPManager>();
            }

            return _instance;
        }
    }
    // Unity IAP objects 
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// These ids are registered with the builder and matched in ProcessPurchase. Each one credits a
    /// fixed hard-currency amount: money_500, for example, adds 500.
    /// </summary>
    public static string PRODUCT_100 = "money_100";
    public static string PRODUCT_200 = "money_200";
    public static string PRODUCT_500 = "money_500";
    public static string PRODUCT_1000 = "money_1000";
    public static string PRODUCT_2000 = "money_2000";

    private bool initialized = false;

    /// <summary>
    /// The first instance survives scene loads and sets up purchasing. Any other copy destroys
    /// itself at Start and never initializes.
    /// </summary>
    private void Start()
    {
        if (Instance == this) 
        {
            DontDestroyOnLoad(gameObject);
            // Marks this object as the one that persists.
            initialized = true;
        }
        else
        {
            if (Instance != null && !initialized)
            {
                Destroy(gameObject);
            }
            return;
        }

        // The controller is static, so a persisting instance that starts again after setup does
        // not initialize twice.
        if (m_StoreController == null)
        {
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

        builder.AddProduct(PRODUCT_100, ProductType.Consumable);
        builder.AddProduct(PRODUCT_200, ProductType.Consumable);
        builder.AddProduct(PRODUCT_500, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1000, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2000, ProductType.Consumable);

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
    /// Ids 1 to 5 map to the packs in ascending size. Any other value only logs an error and buys
    /// nothing.
    /// </summary>
    public void BuyConsumable(int id)
    {
        switch(id)
        {
            case 1:
                BuyProductID(PRODUCT_100);
                break;
            case 2:
                BuyProductID(PRODUCT_200);
                break;
            case 3:
                BuyProductID(PRODUCT_500);
                break;
            case 4:
                BuyProductID(PRODUCT_1000);
                break;
            case 5:
                BuyProductID(PRODUCT_2000);
                break;
            default:
                Debug.LogError("completed");
                break;
        }
    }

    private void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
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
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Each matching id credits its hard-currency amount and sets the PlayerPayed preference to 1.
    /// An id that matches none credits nothing but is still reported Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100, StringComparison.Ordinal))
        {
            Debug.Log("100$");
            PlayerDataHandler.AddPlayerSomeHard(100);
            PlayerPrefs.SetInt("PlayerPayed", 1);
        }
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_200, StringComparison.Ordinal))
        {
            Debug.Log("200$");
            PlayerDataHandler.AddPlayerSomeHard(200);
            PlayerPrefs.SetInt("PlayerPayed", 1);
        }
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500, StringComparison.Ordinal))
        {
            Debug.Log("500$");
            PlayerDataHandler.AddPlayerSomeHard(500);
            PlayerPrefs.SetInt("PlayerPayed", 1);
        }
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000, StringComparison.Ordinal))
        {
            Debug.Log("1000$");
            PlayerDataHandler.AddPlayerSomeHard(1000);
            PlayerPrefs.SetInt("PlayerPayed", 1);
        }
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_2000, StringComparison.Ordinal))
        {
            Debug.Log("2000$");
            PlayerDataHandler.AddPlayerSomeHard(2000);
            PlayerPrefs.SetInt("PlayerPayed", 1);
        }

        // The map's currency display is refreshed after every processed purchase, whether or not
        // an id matched.
        MapUI.Instance.UpdateGoldAndHardValues();

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
