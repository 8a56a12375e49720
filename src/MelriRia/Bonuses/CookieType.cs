/*
 * Three cookie kinds, SCORE, VIP and END, numbered 0 to 2.
 */
namespace MelriRia.Bonuses
{
    public enum CookieType
    {
        SCORE,
        VIP,
        END
    }
}
