using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string kProductIDHandfulOfCoins = "fps001_coins_1";
    public static string kProductIDSackOfCoins = "fps001_coins_2";
    public static string kProductIDBagOfCoins = "fps001_coins_3";
    public static string kProductIDBoxOfCoins = "fps001_coins_4";
    public static string kProductIDChestOfCoins = "fps001_coins_5";
    public static string kProductIDGoldVault = "fps001_coins_6";
    public static string kProductIDHandfulofmoney = "fps001_money_1";
    public static string kProductIDSackofmoney = "fps001_money_2";
    public static string kProductIDBagofmoney = "fps001_money_3";
    public static string kProductIDBoxofmoney = "fps001_money_4";
    public static string kProductIDChestofmoney = "fps001_money_5";
    public static string kProductIDMoneyVault = "fps001_money_6";
    public static string kProductIDRemoveNonRewardAds = "fps001_permanent_1";
    public static string kProductID2xallMoneyEarn = "fps001_permanent_2";
    public static string kProductID3xMoneyEarn = "fps001_permanent_3";
    public static string kProductID2xGoldCoinRewards = "fps001_permanent_4";
    public static string kProductID3xGoldCoinRewards = "fps001_permanent_5";
    public static string kProductIDUnlockAllGoldWeapons = "fps001_permanent_6";
    public static string kProductIDUnlockAllExceptGold = "fps001_permanent_7";

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public GameObject Erro;
    private int quantity;

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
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



        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductIDHandfulOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDSackOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBagOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBoxOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDChestOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDGoldVault, ProductType.Consumable);

        builder.AddProduct(kProductIDHandfulofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDSackofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDBagofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDBoxofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDChestofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDMoneyVault, ProductType.Consumable);

        builder.AddProduct(kProductIDRemoveNonRewardAds, ProductType.NonConsumable);
        builder.AddProduct(kProductID2xallMoneyEarn, ProductType.NonConsumable);
        builder.AddProduct(kProductID3xMoneyEarn, ProductType.NonConsumable);
        builder.AddProduct(kProductID2xGoldCoinRewards, ProductType.NonConsumable);
        builder.AddProduct(kProductID3xGoldCoinRewards, ProductType.NonConsumable);
        builder.AddProduct(kProductIDUnlockAllGoldWeapons, ProductType.NonConsumable);
        builder.AddProduct(kProductIDUnlockAllExceptGold, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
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
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Report restoring of purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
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
            Debug.Log("RestorePurchases started ...");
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
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.LogWarning("OVO su Arguments>>> " + args);

        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDHandfulOfCoins, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GamePrefs.gold += 20;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSackOfCoins, StringComparison.Ordinal))
        {
            GamePrefs.gold += 120;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        // Another consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBagOfCoins, StringComparison.Ordinal))
        {
            GamePrefs.gold += 350;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBoxOfCoins, StringComparison.Ordinal))
        {

            GamePrefs.gold += 650;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDChestOfCoins, StringComparison.Ordinal))
        {
            GamePrefs.gold += 2200;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGoldVault, StringComparison.Ordinal))
        {
            GamePrefs.gold += 10000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHandfulofmoney, StringComparison.Ordinal))
        {
            GamePrefs.money += 2000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSackofmoney, StringComparison.Ordinal))
        {
            GamePrefs.money += 12000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        // Another consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBagofmoney, StringComparison.Ordinal))
        {
            GamePrefs.money += 35000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBoxofmoney, StringComparison.Ordinal))
        {
            GamePrefs.money += 65000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDChestofmoney, StringComparison.Ordinal))
        {
            GamePrefs.money += 220000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDMoneyVault, StringComparison.Ordinal))
        {
            GamePrefs.money += 1000000;
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveNonRewardAds, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.adverts = 1;
            PlayerPrefs.SetInt("adverts", GamePrefs.adverts);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");


            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductID2xallMoneyEarn, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.moneyMultiplyer = 2;
            PlayerPrefs.SetInt("moneyMultiplyer", GamePrefs.moneyMultiplyer);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID3xMoneyEarn, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.moneyMultiplyer = 3;
            PlayerPrefs.SetInt("moneyMultiplyer", GamePrefs.moneyMultiplyer);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID2xGoldCoinRewards, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.goldMultiplyer = 2;
            PlayerPrefs.SetInt("goldMultiplyer", GamePrefs.goldMultiplyer);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID3xGoldCoinRewards, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.goldMultiplyer = 3;
            PlayerPrefs.SetInt("goldMultiplyer", GamePrefs.goldMultiplyer);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDUnlockAllGoldWeapons, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.unlockedGoldOnly = 1;
            PlayerPrefs.SetInt("unlockedGoldOnly", GamePrefs.unlockedGoldOnly);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDUnlockAllExceptGold, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            androidCall.callAdvertismentString("ProcessPurchaseComplete");
            GamePrefs.unlockedNonGold = 1;
            PlayerPrefs.SetInt("unlockedNonGold", GamePrefs.unlockedNonGold);

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else
        {
            androidCall.callAdvertismentString("ProcessPurchaseUnknown");
            mesagesys._mesagesys.startmsg("Unrecognized product", "Purchase failed", "Close", null);
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            GamePrefs.gold += 5;
        }

        PlayerPrefs.SetInt("gold", GamePrefs.gold);
        PlayerPrefs.SetInt("money", GamePrefs.money);
        PlayerPrefs.Save();


        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        

        Debug.LogWarning(failureReason);

        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            mesagesys._mesagesys.startmsg("Purchase has been cancelled. No charges were made", "Purchase failed", "Close", null);

            androidCall.callAdvertismentString("ProcessPurchaseCanceled");
        }
        else
        {
            mesagesys._mesagesys.startmsg("Sorry! Your Purchase has failed. No charges were made", "Purchase failed", "Close", null);
            androidCall.callAdvertismentString("ProcessPurchaseFailed");
        }

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                                product.definition.storeSpecificId, failureReason));
    }

    public static string PriceIdGet(string idtemp)
    {
        string idprice = string.Empty;
#if UNITY_EDITOR  || UNITY_STANDALONE_WIN ||  UNITY_CLOUD_BUILD
        idprice = "-";
#else
    idprice = m_StoreController.products.WithID(idtemp).metadata.localizedPriceString;
#endif
        return idprice;
    }

    public static string NameIdGet(string idtemp)
    {
        string idname = string.Empty;
#if UNITY_EDITOR  || UNITY_STANDALONE_WIN ||  UNITY_CLOUD_BUILD
        idname = "-";
#else
    idname = m_StoreController.products.WithID(idtemp).metadata.localizedTitle;
#endif
        return idname;
    }
    public void buyGoldSwitcher(int quantity)
    {
        switch (quantity)
        {
            case 20:
                BuyProductID(kProductIDHandfulOfCoins);
                break;
            case 120:
                BuyProductID(kProductIDSackOfCoins);
                break;
            case 350:
                BuyProductID(kProductIDBagOfCoins);
                break;
            case 650:
                BuyProductID(kProductIDBoxOfCoins);
                break;
            case 2200:
                BuyProductID(kProductIDChestOfCoins);
                break;
            case 10000:
                BuyProductID(kProductIDGoldVault);
                break;
        }
    }
    public void buyMoneySwitcher(int quantity)
    {
        switch (quantity)
        {
            case 2000:
                BuyProductID(kProductIDHandfulofmoney);
                break;
            case 12000:
                BuyProductID(kProductIDSackofmoney);
                break;
            case 35000:
                BuyProductID(kProductIDBagofmoney);
                break;
            case 65000:
                BuyProductID(kProductIDBoxofmoney);
                break;
            case 220000:
                BuyProductID(kProductIDChestofmoney);
                break;
            case 1000000:
                BuyProductID(kProductIDMoneyVault);
                break;
        }
    }
}
