/*
 * Sells in-app products through Unity IAP and grants a coin bonus for a finished Unity rewarded
 * video ad, keeping all resulting progress in PlayerPrefs. Start calls InitializePurchasing, which
 * registers every product and starts asynchronous initialization. Unity then calls OnInitialized,
 * which stores the controller and extensions in static fields. The Buy methods all go through
 * BuyProductID, which does nothing useful until those fields are set. The store reports each
 * result through ProcessPurchase or OnPurchaseFailed, and ProcessPurchase turns the product id
 * into a PlayerPrefs change.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
 
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so every Purchaser instance shares them; they stay null until OnInitialized assigns
    /// them.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;


    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    public static Purchaser Instance { get; set; }

    /// <summary>
    /// The same strings are registered in InitializePurchasing and compared ordinally in
    /// ProcessPurchase, so each id must stay identical in both places.
    /// </summary>
    public static string PRODUCT_5000COINS = "coins5000";
    public static string PRODUCT_10000COINS = "coins10000";
    public static string PRODUCT_25000COINS = "coins25000";
    public static string PRODUCT_100000COINS = "coins100000";
    public static string PRODUCT_50000COINS = "coins50000";
    public static string PRODUCT_SurvivalMode = "unlocksurvival";
    public static string PRODUCT_NO_ADS = "ads9";
    public Text CoinsText;

    void Awake()
    {
        Instance = this;
    }

       
    /// <summary>
    /// The static controller check means a second Purchaser, such as one created after a scene
    /// reload, does not initialize the store again.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        
    }

    void Update()
    {
        // The label is rebuilt from PlayerPrefs every frame, so coins added by purchases or ads
        // appear without an explicit refresh. CoinsText must be assigned, or this line throws each
        // frame.
        CoinsText.text = string.Empty + PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
    }
    /// <summary>
    /// Initialization is asynchronous: the outcome arrives later through OnInitialized or
    /// OnInitializeFailed, not as a return value.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // The coin packs are Consumable, so they can be bought again and each purchase reaches
        // ProcessPurchase. No-ads and survival are NonConsumable one-time unlocks.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_5000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_10000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_25000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_100000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_50000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_SurvivalMode, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }
 
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
 
    /// <summary>
    /// These parameterless wrappers let UI buttons buy a product without passing an id.
    /// </summary>
    public void Buy5000COINS()
    {
        BuyProductID(PRODUCT_5000COINS);
    }
    public void Buy10000COINS()
    {
        BuyProductID(PRODUCT_10000COINS);
    }
    public void Buy25000COINS()
    {
        BuyProductID(PRODUCT_25000COINS);
    }
    public void Buy100000COINS()
    {
        BuyProductID(PRODUCT_100000COINS);
    }
    public void Buy50000COINS()
    {
        BuyProductID(PRODUCT_50000COINS);
    }
    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }
 
    public void BuySurvivalMode()
    {
        BuyProductID(PRODUCT_SurvivalMode);
    }
    /// <summary>
    /// If the store is not initialized, or the id is unknown or unavailable, the method only logs
    /// and returns. No failure callback is raised.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The result comes back asynchronously through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    //  
    // --- IStoreListener
    //
 
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Setting both references makes IsInitialized return true from here on.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
 
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // There is no retry, so every BuyProductID call logs "Not initialized" until
        // InitializePurchasing is called again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Each recognized id is handled in its own branch. For example, buying coins5000 with 1200
    /// coins stored reads 1200, adds 5000 and writes 6200.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5000COINS, StringComparison.Ordinal))
        {
            int _coinsCount = PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
            _coinsCount += 5000;
            PlayerPrefs.SetInt("CoinsCount", _coinsCount);
            Debug.Log("You have just bought 5000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10000COINS, StringComparison.Ordinal))
        {
            int _coinsCount = PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
            _coinsCount += 10000;
            PlayerPrefs.SetInt("CoinsCount", _coinsCount);
            Debug.Log("You have just bought 10000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_25000COINS, StringComparison.Ordinal))
        {
            int _coinsCount = PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
            _coinsCount += 25000;
            PlayerPrefs.SetInt("CoinsCount", _coinsCount);
            Debug.Log("You have just bought 25000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100000COINS, StringComparison.Ordinal))
        {
            int _coinsCount = PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
            _coinsCount += 100000;
            PlayerPrefs.SetInt("CoinsCount", _coinsCount);
            Debug.Log("You have just bought 100000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50000COINS, StringComparison.Ordinal))
        {
            int _coinsCount = PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0);
            _coinsCount += 50000;
            PlayerPrefs.SetInt("CoinsCount", _coinsCount);
            Debug.Log("You have just bought 50000 coins");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            // The flag ends up as 1 whatever was stored before, and ads are disabled at once
            // instead of waiting for the next launch.
            int AdIsActive = PlayerPrefs.GetInt("NoAds", 0);
            AdIsActive = 1;
            PlayerPrefs.SetInt("NoAds", AdIsActive);
            AdmobAd.Instance().DisableAd();
            Debug.Log("No Ads");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SurvivalMode, StringComparison.Ordinal))
        {
            // The survival unlock is stored as 1, with no read of the previous value.
            PlayerPrefs.SetInt("Survival", 1);

            Debug.Log("Survival Mode buyed");
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every id, even an unrecognized one, so the store treats the
        // transaction as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }
 
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The log shows the store-specific id, which can differ from the definition id used in
        // ProcessPurchase.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// The ad plays only if the zone is ready and Advertisement is initialized. Otherwise nothing
    /// is shown and AdCallbackhanler is never called.
    /// </summary>
    public void ShowUnityAd(string zone = "rewardedVideo")
    {
        //we need to create delegate
        ShowOptions options = new ShowOptions(); //Object holding label parameter for later use.
        options.resultCallback = AdCallbackhanler; //void AdCallbackhanler is getting called everytime ad is presented.

        if (UnityEngine.Advertisements.Advertisement.IsReady(zone) && UnityEngine.Advertisements.Advertisement.isInitialized) //To check if the ad is ready and Advertisement has initialized.
        {
            UnityEngine.Advertisements.Advertisement.Show(zone, options); //This is where ad starts playing.
            UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }
    
    /// <summary>
    /// Only Finished gives a reward. For example, 1000 stored coins become 1200. Skipped and Failed
    /// only log.
    /// </summary>
    void AdCallbackhanler(UnityEngine.Advertisements.ShowResult optionsResult)
    {
        switch (optionsResult) //I use this switch function to check what is happening with the ad and based on it I assign the scripting.
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                PlayerPrefs.SetInt(Inventory.CoinsCountKey, PlayerPrefs.GetInt(Inventory.CoinsCountKey, 0) + 200); // when watched add - add and bonus 200 star coins
                break;

            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;

            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.Log("Ad failed");
                break;

        }
    }

}
