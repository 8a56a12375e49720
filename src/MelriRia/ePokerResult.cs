/*
 * Poker hand results numbered 0 for POKER_RESULT_NONE through 12 for POKER_RESULT_ROYALFLUSH.
 * Integer comparison between results follows this declared order.
 */
namespace MelriRia
{
    public enum ePokerResult
    {
        POKER_RESULT_NONE,
        POKER_RESULT_JACKORHIGHER,
        POKER_RESULT_TWOPAIR,
        POKER_RESULT_THREEOFAKIND,
        POKER_RESULT_STRAIGHT,
        POKER_RESULT_FLUSH,
        POKER_RESULT_FULLHOUSE,
        POKER_RESULT_FOUROFAKIND,
        POKER_RESULT_STRAIGHTFLUSH,
        POKER_RESULT_FIVEOFAKIND,
        POKER_RESULT_WILDROYALFLUSH,
        POKER_RESULT_FOURDUCES,
        POKER_RESULT_ROYALFLUSH
    }
}
