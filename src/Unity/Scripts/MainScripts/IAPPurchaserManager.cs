/*
 * Sells six consumable coin packs through Unity purchasing and adds the coins to the saved total.
 * Awake keeps one instance across scene loads, registers every product id and starts store setup.
 * OnInitialized stores the controller the Buy methods use. ProcessPurchase credits TotalCoins,
 * refreshes the MainUIManager and shows the result through its PurchasedOrNot coroutine.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPPurchaserManager : MonoBehaviour, IStoreListener
{
    private static IAPPurchaserManager instance;

    public static IAPPurchaserManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("IAPPurchaserManager").AddComponent<IAPPurchaserManager>();
            }
            return instance;
        }
    }

    // Product ids and the coins each pack gives, for 1 to 6 dollars.
    private static readonly string[] CashProducts = { "cash1dollar", "cash2dollar", "cash3dollar", "cash4dollar", "cash5dollar", "cash6dollar" };
    /// <summary>
    /// Parallel to CashProducts by index, e.g. cash3dollar gives 4000 coins.
    /// </summary>
    private static readonly int[] CashCoins = { 1000, 2500, 4000, 6000, 8000, 10000 };

    private IStoreController StoreController;

    private void Awake()
    {
        // A second copy, such as one from a reloaded scene, destroys itself at once, so only the
        // first registers with the store.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string product in CashProducts)
            {
                builder.AddProduct(product, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }
    }

    public void BuyCash1Dollar() { BuyProduct(CashProducts[0]); }
    public void BuyCash2Dollar() { BuyProduct(CashProducts[1]); }
    public void BuyCash3Dollar() { BuyProduct(CashProducts[2]); }
    public void BuyCash4Dollar() { BuyProduct(CashProducts[3]); }
    public void BuyCash5Dollar() { BuyProduct(CashProducts[4]); }
    public void BuyCash6Dollar() { BuyProduct(CashProducts[5]); }

    private void BuyProduct(string productId)
    {
        // Uses the controller stored by OnInitialized, so a purchase needs store setup to have
        // succeeded first.
        StoreController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP Initialize Failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The product id's index picks the coin count: cash2dollar is index 1 and adds 2500 to
        // TotalCoins, which reads as 0 when unset.
        int pack = System.Array.IndexOf(CashProducts, args.purchasedProduct.definition.id);
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + CashCoins[pack]);
        MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
        m.UpdateTotalCoins();
        ShowResult("Purchase Successful. " + CashCoins[pack] + " Coins Added");
        // Complete tells the store the consumable has been delivered.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        ShowResult("Purchase Failed. Coins Not Added");
    }

    private void ShowResult(string text)
    {
        MainUIManager m = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
        // The coroutine is started by name on the MainUIManager, with the message as its argument.
        m.StartCoroutine("PurchasedOrNot", text);
    }
}
