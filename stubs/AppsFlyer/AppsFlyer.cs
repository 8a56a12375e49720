// Stand-in for AppsFlyer (install attribution): records and sends nothing.
/// <summary>Every call is accepted and ignored.</summary>
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void setCustomerUserID(string id) { }
    public static void setCurrencyCode(string currencyCode) { }
    public static void trackAppLaunch() { }
    public static void trackEvent(string eventName, string eventValue) { }
}
