// Stand-in for the in-app billing service: nothing can be paid here, so a purchase answers PurchaseCanceled and a
// restore finds nothing, except skus a test's own call has marked bought (MarkBoughtForTest).
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class PELDERIXInAppPurchases
{
    static readonly List<string> bought = new List<string>();

    public static void MarkBoughtForTest(string sku) { if (!bought.Contains(sku)) bought.Add(sku); }

    internal static void ResetForTest() { bought.Clear(); }

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        if (bought.Contains(sku))
        {
            Engine.Output("[billing] " + sku + " purchased");
            listener.PurchaseSuccessful(sku);
        }
        else
        {
            Engine.Output("[billing] " + sku + " purchase canceled (unpaid)");
            listener.PurchaseCanceled(sku);
        }
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Engine.Output("[billing] restore: " + bought.Count + " purchase(s)");
        foreach (string sku in bought.ToArray()) listener.PurchaseSuccessful(sku);
    }
}
