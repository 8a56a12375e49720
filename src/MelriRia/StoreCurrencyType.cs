/*
 * Store currencies: COINS is 0 and PREMIUM_COINS is 1.
 */
namespace MelriRia
{
    public enum StoreCurrencyType
    {
        COINS,
        PREMIUM_COINS
    }
}
