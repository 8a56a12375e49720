// Stand-in for Unibill (in-app purchasing): the biller, which takes no payments.
using System;
using System.Collections.Generic;
using Unibill;
using UnityEngine;

/// <summary>
/// Billing answers unpaid. Initialise makes the biller ready at once with no errors. There is no
/// store catalogue: the catalogue holds the ids listed in the text asset "unibillInventory" (a
/// JSON array of ids) when Resources has one, the items passed to Initialise, and every id the
/// game asks about, which is added on demand. initiatePurchase never charges and never completes:
/// it raises onPurchaseFailed with PaymentDeclined. Only a test's own call to
/// CompletePurchaseForTest completes a purchase.
/// </summary>
public static class Unibiller
{
    public const string InventoryResource = "unibillInventory";

    static readonly List<PurchasableItem> items = new List<PurchasableItem>();
    static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static UnibillError[] Errors { get { return Array.Empty<UnibillError>(); } }

    public static PurchasableItem[] AllPurchasableItems { get { return items.ToArray(); } }

    public static void Initialise(List<PurchasableItem> runtimeItems = null)
    {
        TextAsset inventory = Resources.Load<TextAsset>(InventoryResource);
        if (inventory != null)
        {
            var ids = new JSONObject(inventory.text);
            for (int i = 0; i < ids.Count; i++) GetPurchasableItemById(ids[i].str);
        }
        if (runtimeItems != null)
        {
            foreach (PurchasableItem item in runtimeItems)
                if (item != null && Find(item.Id) == null) items.Add(item);
        }
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    /// <summary>The item of that id, added to the catalogue on first request; null for no id.</summary>
    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (string.IsNullOrEmpty(id)) return null;
        PurchasableItem item = Find(id);
        if (item == null)
        {
            item = new PurchasableItem(id);
            items.Add(item);
        }
        return item;
    }

    /// <summary>Asks for payment, which is never made: raises onPurchaseFailed at once.</summary>
    public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
    {
        var failure = new PurchaseFailedEvent(item, item == null ? PurchaseFailureReason.ItemUnavailable : PurchaseFailureReason.PaymentDeclined);
        if (onPurchaseFailed != null) onPurchaseFailed(failure);
    }

    /// <summary>How many purchases of the item have completed (only tests complete any).</summary>
    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        return item != null && purchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
    }

    /// <summary>
    /// Test-only: completes a purchase of the item as if the store had been paid, and raises
    /// onPurchaseCompleteEvent with the receipt. Nothing in the stand-ins or the game calls it.
    /// </summary>
    public static void CompletePurchaseForTest(string itemId, string receipt)
    {
        PurchasableItem item = GetPurchasableItemById(itemId);
        int count;
        purchaseCounts.TryGetValue(item.Id, out count);
        purchaseCounts[item.Id] = count + 1;
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item, receipt));
    }

    /// <summary>Test-only: forgets the catalogue, the completed purchases and every handler.</summary>
    public static void ResetForTest()
    {
        items.Clear();
        purchaseCounts.Clear();
        onBillerReady = null;
        onPurchaseCompleteEvent = null;
        onPurchaseFailed = null;
        onTransactionsRestored = null;
    }

    static PurchasableItem Find(string id)
    {
        return items.Find(item => item.Id == id);
    }
}
