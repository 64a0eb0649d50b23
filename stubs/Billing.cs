// Stand-in for the Android in-app billing plugin (AndroidInAppPurchaseManager and its result
// types). It connects, has no product details to give, and answers every purchase unpaid; only a
// test's own call to PayForPurchases makes it pay.
using System;
using System.Collections.Generic;

public class BillingResult
{
    public bool IsSuccess;
    public int Response;
    public string Message;
    public GooglePurchaseTemplate Purchase;
}

public class GooglePurchaseTemplate { public string SKU; }

public class GoogleProductTemplate
{
    public string LocalizedPrice;
}

public class GoogleInventory { public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>(); }

public class AndroidInAppPurchaseManager
{
    public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();
    public static event Action<BillingResult> ActionProductPurchased = delegate { };
    public static event Action<BillingResult> ActionProductConsumed = delegate { };
    public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

    public readonly List<string> products = new List<string>();
    public readonly GoogleInventory Inventory = new GoogleInventory();
    public int connections;
    readonly HashSet<string> owned = new HashSet<string>();
    bool paying;

    /// <summary>For tests only: whether the next purchases are paid.</summary>
    public void PayForPurchases(bool pay) { paying = pay; }

    public void AddProduct(string sku) { products.Add(sku); }

    public void Connect()
    {
        connections++;
        ActionBillingSetupFinished(new BillingResult { IsSuccess = true, Response = 0, Message = "Setup successful" });
    }

    /// <summary>
    /// The real plugin asks Google Play for product details and fills Inventory. Here Inventory
    /// always stays empty.
    /// </summary>
    public void RetrieveProducDetails()
    {
        ActionRetrieveProducsFinished(new BillingResult { IsSuccess = false, Response = 4, Message = "No product details on this device" });
    }

    /// <summary>
    /// The real plugin opens the Google Play purchase screen and reports back later. Here the event
    /// fires before Purchase returns.
    /// </summary>
    public void Purchase(string sku)
    {
        if (!paying || !products.Contains(sku))
        {
            ActionProductPurchased(new BillingResult { IsSuccess = false, Response = 1, Message = "Purchase not paid" });
            return;
        }
        owned.Add(sku);
        ActionProductPurchased(new BillingResult { IsSuccess = true, Response = 0, Message = "Purchased", Purchase = new GooglePurchaseTemplate { SKU = sku } });
    }

    public void Consume(string sku)
    {
        bool had = owned.Remove(sku);
        ActionProductConsumed(new BillingResult { IsSuccess = had, Response = had ? 0 : 8, Message = had ? "Consumed" : "Item not owned", Purchase = new GooglePurchaseTemplate { SKU = sku } });
    }
}
