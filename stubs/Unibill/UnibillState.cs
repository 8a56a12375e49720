// Stand-in for Unibill (in-app purchasing): the outcome of initialisation and the recorded errors.
/// <summary>What onBillerReady reports.</summary>
public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

/// <summary>Problems the biller records in Unibiller.Errors (the stand-in records none).</summary>
public enum UnibillError
{
    NO_ERROR,
    ERROR_STORE_PURCHASE_PENDING,
    ERROR_STORE_UNKNOWN,
    ERROR_STORE_USER_CANCELLED,
    ERROR_STORE_UNAVAILABLE,
    ERROR_ITEM_UNAVAILABLE,
    ERROR_BILLER_INITIALISING,
    ERROR_BILLER_NOT_INITIALISED,
    ERROR_BILLER_PROVIDER_AVAILABLES,
    ERROR_BILLER_IN_BAD_STATE
}
