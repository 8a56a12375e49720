/*
 * Card pile kinds: PILE, STOCK and FOUNDATION.
 */
namespace MelriRia
{
    public enum eCardPileType
    {
        PILE,
        STOCK,
        FOUNDATION
    }
}
