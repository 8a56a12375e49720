/*
 * Jackpot kinds: REGULAR, the three tiers, and progressive as 4.
 */
namespace MelriRia
{
    public enum eJackpotType
    {
        REGULAR,
        BRONZE,
        SILVER,
        GOLD,
        PROGRESSSIVE_JACKPOT
    }
}
