/*
 * Registers the in-app products with AndroidInAppPurchaseManager, connects to Google Play billing
 * and routes purchase and consume results to the game's panels. init must run first: it adds the
 * product IDs, subscribes the purchase, consume and setup handlers, then connects. A successful
 * setup triggers a product-details request whose result fills goldPrice and sets isInited.
 * purchase and consume start requests by product ID, and their results arrive later in the static
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameBillingManagerExample : MonoBehaviour {

    public const string gold_Item_1 = "com.maddrift.gold10";
    public const string gold_Item_2 = "com.maddrift.gold25";
    public const string gold_Item_3 = "com.maddrift.gold75";
    public const string gold_Item_4 = "com.maddrift.gold200";
    public const string gold_Item_5 = "com.maddrift.gold500";
    public const string gold_Item_6 = "com.maddrift.gold1500";
    public const string gold_Item_7 = "com.maddrift.gold4000";
    public const string remove_Ads = "com.maddrift.removeads";


    private static bool _isInited = false;
    /// <summary>
    /// Guards init so the handlers are subscribed once; subscribing a second time would run every
    /// purchase callback twice.
    /// </summary>
    private static bool ListnersAdded = false;
    /// <summary>
    /// Localized prices in the order the client's inventory lists its products, filled after
    /// product retrieval succeeds.
    /// </summary>
    public static List<string> goldPrice=new List<string>();
    // Use this for initialization
    public static void init () {

        if(ListnersAdded) {
            return;

        }


        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_1);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_2);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_3);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_4);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_5);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_6);
        AndroidInAppPurchaseManager.Client.AddProduct(gold_Item_7);
        AndroidInAppPurchaseManager.Client.AddProduct(remove_Ads);

        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        //When init action will be finished, you will get ActionBillingSetupFinished action with the result
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        //Connecting to Google Play
        AndroidInAppPurchaseManager.Client.Connect();

        // Set as soon as Connect is requested, so the flag stays set even if setup later fails,
        // and init will not connect again.
        ListnersAdded = true;
    }

    public static void purchase(string SKU) {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }
    public static void consume(string SKU) {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }

    public static bool isInited {
        get {
            return _isInited;
        }
    }


    /// <summary>
    /// Any of the seven gold IDs credits gold through goldPanel. The remove-ads ID writes the
    /// preference, hides the banner and hides the header's remove-ads object. Unknown IDs are
    /// ignored.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {

        switch(purchase.SKU) {
            case gold_Item_1:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_2:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_3:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_4:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_5:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_6:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_7:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case remove_Ads:
                PlayerPrefs.SetInt("MadSurvivorRemoveAds", 12345);
                GoogleMobileAdsDemoScript.Instance.HideBanner();

                // The menu scene may not be loaded when the purchase completes, so the header is
                // touched only when its manager instance exists.
                if (MainBaseManager.instance != null)
                {
                    MainBaseManager.instance.headerPanel.removeAdsObj.SetActive(false);
                }


                break;
        }
    }

    /// <summary>
    /// Gold IDs reach SuccessfullPurchaseGold on this consume path as well as on the purchase path;
    /// the remove-ads ID has no case here.
    /// </summary>
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        switch(purchase.SKU) {
            case gold_Item_1:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_2:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_3:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_4:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_5:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_6:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
            case gold_Item_7:
                MainBaseManager.instance.goldPanel.SuccessfullPurchaseGold();
                break;
        }
    }

    /// <summary>
    /// Failed results only reach the log; the response code and message are logged for every
    /// result.
    /// </summary>
    private static void OnProductPurchased(BillingResult result) {
        if(result.IsSuccess) {
            OnProcessingPurchasedProduct(result.Purchase);
        } else {
        }

        Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
    }


    private static void OnProductConsumed(BillingResult result) {
        if(result.IsSuccess) {
            OnProcessingConsumeProduct(result.Purchase);
        } else {
        }

        Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
    }

    private static void OnBillingConnected(BillingResult result) {
        // Unsubscribes first, so this one-shot handler cannot run again if setup finishes a second
        // time.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if(result.IsSuccess) {

            // Subscribing before requesting details means the completion event cannot be missed.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();

        }

        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    private static void OnRetrieveProductsFinised(BillingResult result) {
        // Also one-shot, so goldPrice is appended to only once per successful setup.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

        if(result.IsSuccess) {
            UpdateStoreData();
            // isInited becomes true only after both connection and product retrieval succeed; on
            // any failure it stays false.
            _isInited = true;
        } else {
        }
    }

    private static void UpdateStoreData() {
        foreach(GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products) {
            // Prices are skipped while no menu manager exists, so goldPrice can be empty even
            // though isInited becomes true.
            if (MainBaseManager.instance != null)
            {
                goldPrice.Add(p.LocalizedPrice);
            }
        }
    }
}
