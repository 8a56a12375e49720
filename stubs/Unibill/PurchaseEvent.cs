// Stand-in for Unibill (in-app purchasing): what the purchase events carry.
namespace Unibill
{
    /// <summary>A completed purchase, raised by Unibiller.onPurchaseCompleteEvent.</summary>
    public class PurchaseEvent
    {
        public PurchaseEvent(PurchasableItem purchasedItem, string receipt)
        {
            PurchasedItem = purchasedItem;
            Receipt = receipt;
        }

        public PurchasableItem PurchasedItem { get; private set; }
        public string Receipt { get; private set; }
    }

    /// <summary>A purchase that did not happen, raised by Unibiller.onPurchaseFailed.</summary>
    public class PurchaseFailedEvent
    {
        public PurchaseFailedEvent(PurchasableItem purchasedItem, PurchaseFailureReason reason)
        {
            PurchasedItem = purchasedItem;
            Reason = reason;
        }

        public PurchasableItem PurchasedItem { get; private set; }
        public PurchaseFailureReason Reason { get; private set; }
    }

    public enum PurchaseFailureReason
    {
        /// <summary>The player closed the store's payment sheet.</summary>
        UserCancelled,
        /// <summary>The payment was not made; every purchase the stand-in is asked for ends so.</summary>
        PaymentDeclined,
        /// <summary>There was no item to buy.</summary>
        ItemUnavailable
    }
}
