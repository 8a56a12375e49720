/*
 * Three treasure kinds, SCORE, AGAIN and END, numbered 0 to 2.
 */
namespace MelriRia.Bonuses
{
    public enum TreasureType
    {
        SCORE,
        AGAIN,
        END
    }
}
