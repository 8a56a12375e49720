/*
 * Challenge kinds numbered 0 to 7. The first three are win tiers and the rest are bonus, feature
 * or collection goals.
 */
namespace MelriRia
{
    public enum eChallengeType
    {
        BIG_WIN_CHALLENGE,
        MEGA_WIN_CHALLENGE,
        ULTRA_WIN_CHALLENGE,
        BONUS_SCORE_CHALLENGE,
        GENIE_CHALLENGE,
        FLYING_SACK_CHALLENGE,
        FLYING_DIAMOND_CHALLENGE,
        SYMBOL_COLLECTION_CHALLENGE
    }
}
