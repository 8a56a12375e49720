/*
 * Challenge reward tiers, bronze 0, silver 1 and gold 2.
 */
namespace MelriRia
{
    public enum eChallengeRewardType
    {
        BRONZE_CHALLENGE,
        SILVER_CHALLENGE,
        GOLD_CHALLENGE
    }
}
