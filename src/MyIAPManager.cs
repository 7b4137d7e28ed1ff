/*
 * Sets up Unity IAP with every product in the static purchaseIDController array plus one
 * subscription, and stays alive across scene loads to receive store callbacks. A purchase starts
 * in GoldInApp, CashInApp, UnlockAll, UnlockAllMIssion or RemoveAds, which set a grant flag and
 * call BuyProductID to record the requested ID and amount. ProcessPurchase then checks the receipt
 * locally and, only when the delivered ID equals the recorded one, picks an InAppsData grant from
 * the product type and flags.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

public class MyIAPManager : MonoBehaviour, IStoreListener
{
    private CrossPlatformValidator validator;

    public static string kProductIDSubscription = "subscription";

    /// <summary>
    /// Maps to the subscription product under the MacAppStore store name in Start; the Google Play
    /// ID below is mapped the same way.
    /// </summary>
    [SerializeField]
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    [SerializeField]
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    private string m_LastTransationID;

    private string m_LastReceipt;

    private IStoreController controller;

    private IExtensionProvider extensions;

    /// <summary>
    /// ID of the most recent purchase request; ProcessPurchase grants nothing for a delivered
    /// product whose ID differs.
    /// </summary>
    private string currentPurchaseID;

    /// <summary>
    /// Amount passed to InAppsData for consumable grants; the unlock methods pass an array index
    /// here, which the non-consumable branch never reads.
    /// </summary>
    private int coinsToAdd;

    /// <summary>
    /// Start and the purchase helpers loop over this array, so it must be assigned before Start;
    /// the order of entries sets the indexes of goldList and cashList.
    /// </summary>
    public static PurchaseID_Controller[] purchaseIDController;

    public static string currentPurchaseIDs;

    private int itemtypeIndex;

    /// <summary>
    /// Grant flags read by ProcessPurchase: the gold and cash pair select a consumable grant, and
    /// the three below select a non-consumable one. Each is cleared when its grant runs.
    /// </summary>
    private bool isGoldPurchase;

    private bool isCashPurchase;

    private bool isremoveAds;

    private bool isUnlockAll;

    private bool isUnlockMission;

    /// <summary>
    /// Shown until OnInitialized replaces all three with the store's localized price strings.
    /// </summary>
    public static String removeAdsPriceText = "$1.99";

    public static String unlockAllPriceText = "$4.99";

    public static String unlockMissionPriceText = "$4.99";

    public System.Collections.Generic.List<PurchaseID_Controller> goldList = new System.Collections.Generic.List<PurchaseID_Controller>();

    public System.Collections.Generic.List<PurchaseID_Controller> cashList = new System.Collections.Generic.List<PurchaseID_Controller>();

    public void Start()
    {
        // Unity IAP keeps calling this listener after scene changes, so the object must not be
        // destroyed with its scene.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        StandardPurchasingModule standardPurchasingModule = StandardPurchasingModule.Instance();
        ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(standardPurchasingModule, new IPurchasingModule[0]);
        string appReceipt = configurationBuilder.Configure<IAppleConfiguration>().appReceipt;
        bool canMakePayments = configurationBuilder.Configure<IAppleConfiguration>().canMakePayments;
        for (int i = 0; i < MyIAPManager.purchaseIDController.Length; i++)
        {
            configurationBuilder.AddProduct(MyIAPManager.purchaseIDController[i].purchaseID, MyIAPManager.purchaseIDController[i].purchaseableType);
        }
        // The subscription has no entry in purchaseIDController; IDs maps it to a different store
        // ID for Google Play and for the Mac App Store.
        configurationBuilder.AddProduct(MyIAPManager.kProductIDSubscription, ProductType.Subscription, new IDs
        {
            {
                MyIAPManager.kProductNameGooglePlaySubscription,
                new string[]
                {
                    "GooglePlay"
                }
            },
            {
                MyIAPManager.kProductNameAppleSubscription,
                new string[]
                {
                    "MacAppStore"
                }
            }
        });
        // Initialization runs asynchronously and ends in OnInitialized or OnInitializeFailed;
        // until then IsInitialized is false and BuyProductID only logs.
        UnityPurchasing.Initialize(this, configurationBuilder);
        // The gold and cash lists are filled only after this five second delay, so GoldInApp and
        // CashInApp hit an index error if called earlier.
        base.Invoke("getSpecificItemList", 5f);
    }

    private void getSpecificItemList()
    {
        // Keeps purchaseIDController order within each kind. For example, entries Gold A, Cash B,
        // Gold C give goldList [A, C] and cashList [B], so GoldInApp(1, 500) buys C and later adds
        // 500 gold.
        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            if (purchaseIDController[i].itemType == ItemType.Gold)
            {
                this.goldList.Add(purchaseIDController[i]);
            }
        }
        for (int j = 0; j < purchaseIDController.Length; j++)
        {
            if (purchaseIDController[j].itemType == ItemType.Cash)
            {
                this.cashList.Add(purchaseIDController[j]);
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        // WithID returns null for an unregistered ID, so these three product IDs must be in
        // purchaseIDController or this line throws.
        MyIAPManager.removeAdsPriceText = controller.products.WithID("ixnera_ets_removeads").metadata.localizedPriceString;
        MyIAPManager.unlockAllPriceText = controller.products.WithID("ixnera_ets_unlockall").metadata.localizedPriceString;
        MyIAPManager.unlockMissionPriceText = controller.products.WithID("ixnera_ets_unlockmission").metadata.localizedPriceString;
        // Asks the Apple store to replay earlier transactions, which arrive through
        // ProcessPurchase; the callback only logs a successful start.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(delegate (bool result)
        {
            if (result)
            {
                UnityEngine.Debug.Log("Result for restoration started is true");
            }
        });
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Stays true unless the validator throws, so only a receipt that passes local validation
        // reaches the grant code.
        bool flag = true;
        m_LastTransationID = e.purchasedProduct.transactionID;
        m_LastReceipt = e.purchasedProduct.receipt;
        validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try
        {
            var result = validator.Validate(e.purchasedProduct.receipt);
            foreach (IPurchaseReceipt purchaseReceipt in result)
            {
                UnityEngine.Debug.Log(purchaseReceipt.productID);
                UnityEngine.Debug.Log(purchaseReceipt.purchaseDate);
                UnityEngine.Debug.Log(purchaseReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            UnityEngine.Debug.Log("Invalid receipt, not unlocking content");
            flag = false;
        }
        if (flag)
        {
            UnityEngine.Debug.Log("Purchase is valid");
            // Ordinal comparison against the last requested ID: a product that arrives without a
            // matching request, such as a restored one, is completed but grants nothing.
            if (String.Equals(e.purchasedProduct.definition.id, this.currentPurchaseID, StringComparison.Ordinal))
            {
                UnityEngine.Debug.Log("Product Type : " + e.purchasedProduct.definition.type);
                if (e.purchasedProduct.definition.type == ProductType.Consumable)
                {
                    // Cash is checked before gold, and clearing the flag before granting means a
                    // later delivery of the same ID needs a new request to grant again.
                    if (this.isCashPurchase)
                    {
                        this.isCashPurchase = false;
                        InAppsData.CoinsAddition(this.coinsToAdd);
                        UnityEngine.Debug.Log("Add Cash: " + this.coinsToAdd);
                    }
                    else if (this.isGoldPurchase)
                    {
                        this.isGoldPurchase = false;
                        InAppsData.GoldAddition(this.coinsToAdd);
                        UnityEngine.Debug.Log("Add Gold : " + this.coinsToAdd);
                    }
                }
                else if (e.purchasedProduct.definition.type == ProductType.NonConsumable)
                {
                    // Only one non-consumable flag is granted per delivery; the unlock methods
                    // clear the other two so this chain picks the one just requested.
                    if (this.isremoveAds)
                    {
                        this.isremoveAds = false;
                        UnityEngine.Debug.Log("Remove Ads Purchased");
                        InAppsData.RemoveAdsPurchased();
                    }
                    else if (this.isUnlockAll)
                    {
                        this.isUnlockAll = false;
                        InAppsData.UnlockAllPurchased();
                    }
                    else if (this.isUnlockMission)
                    {
                        this.isUnlockMission = false;
                        InAppsData.UnlockAllMision();
                    }
                }
                UnityEngine.Debug.LogError("Target Purchased Succefully of ID " + e.purchasedProduct.definition.id);
            }
        }
        // Complete is returned in every case, telling Unity IAP the transaction is finished even
        // when validation failed or nothing was granted, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    public void GoldInApp(int id, int coins)
    {
        this.isGoldPurchase = true;
        // id indexes goldList, not purchaseIDController; coins is stored as coinsToAdd for
        // ProcessPurchase.
        this.BuyProductID(this.goldList[id].purchaseID, coins);
    }

    public void CashInApp(int id, int coins)
    {
        this.isCashPurchase = true;
        this.BuyProductID(this.cashList[id].purchaseID, coins);
    }

    public void BuyProductID(string productId, int value = 0)
    {
        // Both values are stored before the initialization and availability checks, so a request
        // that fails here still replaces the previous ones.
        this.currentPurchaseID = productId;
        this.coinsToAdd = value;
        UnityEngine.Debug.Log("Purchasing id received is " + productId);
        UnityEngine.Debug.Log(string.Format("Purchasing product id is ", productId));
        if (this.IsInitialized())
        {
            Product product = this.controller.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                UnityEngine.Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                this.controller.InitiatePurchase(product);
            }
            else
            {
                UnityEngine.Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    private bool IsInitialized()
    {
        return this.controller != null && this.extensions != null;
    }

    public void UnlockAll()
    {
        // Only the first UnlockAll entry is bought; if none exists, nothing is requested and the
        // flag stays set.
        this.isremoveAds = false;
        this.isUnlockAll = true;
        this.isUnlockMission = false;
        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            if (purchaseIDController[i].itemType == ItemType.UnlockAll)
            {
                this.BuyProductID(MyIAPManager.purchaseIDController[i].purchaseID, i);
                break;
            }
        }
    }

    public void UnlockAllMIssion()
    {
        this.isremoveAds = false;
        this.isUnlockAll = false;
        this.isUnlockMission = true;
        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            if (purchaseIDController[i].itemType == ItemType.UnlockAllMission)
            {
                this.BuyProductID(MyIAPManager.purchaseIDController[i].purchaseID, i);
                break;
            }
        }
    }

    public void RemoveAds()
    {
        this.isremoveAds = true;
        this.isUnlockAll = false;
        this.isUnlockMission = false;
        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            if (purchaseIDController[i].itemType == ItemType.RemoveAds)
            {
                this.BuyProductID(MyIAPManager.purchaseIDController[i].purchaseID, i);
                break;
            }
        }
    }

    public void RestorePurchases()
    {
        if (!this.IsInitialized())
        {
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not initialized.");
        }
        else if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
        {
            UnityEngine.Debug.Log("RestorePurchases started ...");
            IAppleExtensions extension = this.extensions.GetExtension<IAppleExtensions>();
            extension.RestoreTransactions(delegate (bool result)
            {
                UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                // Starts a purchase request for every NonConsumable entry in array order; each
                // call overwrites currentPurchaseID, so after the loop it holds the last such ID,
                // and no grant flag is set here.
                for (int i = 0; i < purchaseIDController.Length; i++)
                {
                    if (purchaseIDController[i].purchaseableType == ProductType.NonConsumable)
                    {
                        this.BuyProductID(MyIAPManager.purchaseIDController[i].purchaseID, 0);
                    }
                }
            });
        }
        else
        {
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + UnityEngine.Application.platform);
        }
    }
}
