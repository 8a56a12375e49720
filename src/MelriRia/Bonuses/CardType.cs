/*
 * Three card kinds, SCORE, AGAIN and END, with the default values 0, 1 and 2.
 */
namespace MelriRia.Bonuses
{
    public enum CardType
    {
        SCORE,
        AGAIN,
        END
    }
}
