/*
 * Side win kinds returned by ISideExperienceWin.getSideWinType. The values are implicit, 0 to 24
 * in declared order, so inserting a member in the middle changes the integer of every later
 * member.
 */
namespace MelriRia
{
    public enum SIDE_WIN_TYPE
    {
        PUZZLE_WIN,
        WILD_DRAGON_WIN,
        SYMBOL_SIDEBAR_WIN,
        COIN_RAIN_WIN,
        EXPANDED_WILDS_WIN,
        MULTIPLIER_WILDS_WIN,
        SCATTER_CHANGE_REEL_WIN,
        MATCH_ANY_WIN,
        GENIE_WIN,
        ALLWAYS_WILD_WIN,
        STICKY_SYMBOLS_WIN,
        SYMBOL_SWAPPING_WIN,
        RESPIN_WIN,
        SYMBOL_ODDS_SCATTER_CHANGE,
        CHALLENGE_WIN,
        WILD_PATH_WIN,
        FREE_SPIN_NUMBER_GENERATOR,
        ON_REELS_WILD,
        ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN,
        JUMPING_WILDS_WIN,
        SYMBOLS_TO_WILD_WIN,
        CONSECUTIVE_WINS_WIN,
        SYMBOLS_REWARD_FREE_SPINS_WIN,
        FREE_SPINS_SUMMARY_WIN,
        SELECT_CONST_REEL
    }
}
