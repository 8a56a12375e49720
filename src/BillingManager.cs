/*
 * Wraps the Unibill purchase library as a lazily created singleton. The constructor attaches four
 * handlers to Unibiller's static events and starts initialisation. onBillerReady then caches the
 * purchasable items and sets ready, but only when the reported state is not an error state. Buy
 * checks for Unibiller errors and readiness, shows an alert with a localization tag when either
 * check fails, and otherwise stores the caller's callback and starts the purchase.
 * onPurchaseCompleteEvent later calls that one stored callback and raises OnPurchaseOccured, while
 * onPurchaseFailed shows an alert or raises OnPurchasedCancelled.
 */
using UnityEngine;
using Unibill;
using System;
using MelriRia;

public class BillingManager
{
    /// <summary>
    /// Receives the purchased item and the receipt string taken from the Unibill purchase event in
    /// onPurchaseCompleteEvent.
    /// </summary>
    public delegate void OnPurchaseComplete(PurchasableItem purchasedItem, string receipt);

    /// <summary>
    /// Created on the first sharedManager call and reused after that.
    /// </summary>
    static BillingManager _sharedManager;
    /// <summary>
    /// True from the constructor until onBillerReady runs, whatever state that handler receives.
    /// </summary>
    bool initializing;

    /// <summary>
    /// Assigned only when onBillerReady gets a non-error state, so getItems returns null before
    /// that or after an error state.
    /// </summary>
    PurchasableItem[] items;

    /// <summary>
    /// Set only in the non-error branch of onBillerReady; Buy refuses to purchase while it is
    /// false.
    /// </summary>
    bool ready;

    public event Action OnPurchasedCancelled;

    /// <summary>
    /// Holds one callback at a time: each successful Buy overwrites it, so a second Buy before the
    /// first completes replaces the earlier callback.
    /// </summary>
    OnPurchaseComplete completeCallback;
    public event Action OnPurchaseOccured;

    /// <summary>
    /// These three strings are localization tags passed as the alert text to displayAlert, not
    /// messages shown as they stand.
    /// </summary>
    private static readonly string PURCHASE_ERROR_NO_INTERNET = "UNIBILL_PURCHASE_ERROR_%53";
    private static readonly string UNIBILL_PURCHASE_ERROR_LOC = "UNIBILL_PURCHASE_ERROR_%19";
    private static readonly string PURCHASE_ERROR_NO_CONNECTION = "UNIBILL_PURCHASE_ERROR_%141";
    /// <summary>
    /// The handlers are attached before Initialise, so a ready event raised during that call still
    /// reaches onBillerReady.
    /// </summary>
    public BillingManager()
    {
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseFailed += onPurchaseFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchaseCompleteEvent;
        initializing = true;
        Unibiller.Initialise( null );
    }

    public static BillingManager sharedManager()
    {

        if ( _sharedManager == null )
        {

            _sharedManager = new BillingManager();

        }

        return _sharedManager;
    }

    public void Wake()
    {
    }

    /// <summary>
    /// Errors are checked before readiness, so any recorded Unibiller error produces its mapped
    /// alert even when ready is true; with no errors and ready false, the no-connection tag is
    /// shown instead.
    /// </summary>
    public void Buy( PurchasableItem item, OnPurchaseComplete onPurchaseComplete )
    {
        if ( 0 < Unibiller.Errors.Length )
        {
            // Only the first recorded error is mapped to a tag.
            MelriRia.Dialog noInternetPanel = DialogManager.sharedManager().displayAlert( DialogManager.PURCHASE_ALERT, BillingErrorToLocalizationTag( Unibiller.Errors[0] ), "OK", GameConfig.data.FIRST_STAGE );
        }
        else if ( !ready )
        {
            MelriRia.Dialog noInternetPanel = DialogManager.sharedManager().displayAlert( DialogManager.PURCHASE_ALERT, PURCHASE_ERROR_NO_CONNECTION, "OK", GameConfig.data.FIRST_STAGE );
        }
        else
        {
            // The callback is stored before initiatePurchase, so the completion handler can find
            // it if the purchase event arrives from inside that call.
            completeCallback = onPurchaseComplete;
            Unibiller.initiatePurchase( item, string.Empty );
        }
    }

    /// <summary>
    /// Maps a Unibill error to one of the three tags. For example, ERROR_ITEM_UNAVAILABLE gives
    /// UNIBILL_PURCHASE_ERROR_LOC, NO_ERROR gives PURCHASE_ERROR_NO_CONNECTION, the other listed
    /// store and biller errors give PURCHASE_ERROR_NO_INTERNET, and any value not listed falls to
    /// default; the default label's position at the top does not change matching.
    /// </summary>
    string BillingErrorToLocalizationTag( UnibillError error )
    {
        var result = string.Empty;
        switch ( error )
        {
            default:
                {
                    result = UNIBILL_PURCHASE_ERROR_LOC;
                    break;
                }
            case UnibillError.ERROR_STORE_PURCHASE_PENDING:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_STORE_UNKNOWN:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_STORE_USER_CANCELLED:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_STORE_UNAVAILABLE:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_ITEM_UNAVAILABLE:
                {
                    result = UNIBILL_PURCHASE_ERROR_LOC;
                    break;
                }
            case UnibillError.ERROR_BILLER_INITIALISING:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_BILLER_NOT_INITIALISED:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_BILLER_PROVIDER_AVAILABLES:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.ERROR_BILLER_IN_BAD_STATE:
                {
                    result = PURCHASE_ERROR_NO_INTERNET;
                    break;
                }
            case UnibillError.NO_ERROR:
                {
                    result = PURCHASE_ERROR_NO_CONNECTION;
                    break;
                }
        }
        return result;
    }

    public PurchasableItem[] getItems()
    {
        return items;
    }

    public bool isBillerReady()
    {
        return ready;
    }

    public bool hasItem( string itemTag )
    {
        // DynamicNoMoreCoins uses this check to drop server packs whose id Unibill does not know.
        if ( Unibiller.GetPurchasableItemById( itemTag ) != null )
            return true;
        return false;
    }

    public PurchasableItem getItemByTag( string itemTag )
    {
        return Unibiller.GetPurchasableItemById( itemTag );
    }

    // billing events

    void onBillerReady( UnibillState state)
       {
		initializing = false;
		Debug.Log("Billers Status: " + state);
		// In these two states the errors are logged, and ready and items keep their earlier
		// values.
		if(state == UnibillState.SUCCESS_WITH_ERRORS || state == UnibillState.CRITICAL_ERROR )
        {
			foreach (var e in Unibiller.Errors)
            {
				Debug.Log("Unibiller Errors: " + e.ToString());
			}
			Debug.Log("Success with errors or error fetching purchasable items");
		}
		else
		{
			// An empty item list is logged as an error, but ready is still set to true.
			items = Unibiller.AllPurchasableItems;
			if(items.Length == 0)
	        {
				Debug.LogError("No items recieved from store");
			}
			ready = true;
		}
	}

    /// <summary>
    /// Looks the item up by tag, then calls the other Buy; the lambda adapts the Action to the
    /// OnPurchaseComplete delegate type that overload takes.
    /// </summary>
    public void Buy( string packID, Action<PurchasableItem, string> onBuyComplete )
    {
        var item = getItemByTag( packID );
        if ( item == null )
        {
            LogManager.sharedManager.LogError( "User wants to buy a product that is not exist: " + packID );
        }
        Buy( item, ( purchasedItem, reciept ) => onBuyComplete( purchasedItem, reciept ) );
    }

    void onTransactionsRestored( bool success )
    {

        Debug.Log( "Transactions restored." );
    }

    /// <summary>
    /// Logs the item, receipt and purchase count, shows the purchase-success promotion, then calls
    /// the stored callback before raising OnPurchaseOccured, so the caller's callback runs ahead of
    /// the event subscribers.
    /// </summary>
    void onPurchaseCompleteEvent( Unibill.PurchaseEvent e )
    {
        Debug.Log( "Purchase Complete. Item: " + e.PurchasedItem.Id );
        Debug.Log( "Receipt: " + e.Receipt );

        Debug.Log( string.Format( "{0} have {1} of it.", e.PurchasedItem.name, Unibiller.GetPurchaseCount( e.PurchasedItem ) ) );

        MelriRia.AdManager.instance.showPromotion( MelriRia.AdManager.PURCHASE_SUCCESS_PLACEMENT );
        completeCallback( e.PurchasedItem, e.Receipt );
        if ( OnPurchaseOccured != null )
            OnPurchaseOccured();
    }

    void onPurchaseFailed( Unibill.PurchaseFailedEvent e )
    {
        Debug.Log( "Purchase failed. Item: " + e.PurchasedItem.Id );

        // As in Buy, recorded Unibiller errors take priority, so a cancellation that also left an
        // error shows the alert instead of raising OnPurchasedCancelled.
        if ( 0 < Unibiller.Errors.Length )
        {
            MelriRia.Dialog noInternetPanel = DialogManager.sharedManager().displayAlert( DialogManager.PURCHASE_ALERT, BillingErrorToLocalizationTag( Unibiller.Errors[0] ), "OK", GameConfig.data.FIRST_STAGE );
        }
        else if ( e.Reason == PurchaseFailureReason.UserCancelled )
        {
            Debug.Log( "Purchase Cancelled. Item: " + e.PurchasedItem.Id );
            if ( OnPurchasedCancelled != null )
                OnPurchasedCancelled();
        }
        else
        {
            // Failures that are neither recorded errors nor user cancellations get the generic
            // purchase-error tag.
            MelriRia.Dialog noInternetPanel = DialogManager.sharedManager().displayAlert( DialogManager.PURCHASE_ALERT, UNIBILL_PURCHASE_ERROR_LOC, "OK", GameConfig.data.FIRST_STAGE );
        }
    }

}
