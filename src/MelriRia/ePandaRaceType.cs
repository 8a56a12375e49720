/*
 * Race goal kinds numbered 0 to 7, covering collection counts, the highest win and counts of win
 * tiers.
 */
namespace MelriRia
{
    public enum ePandaRaceType
    {
        COLLECT_COINS,
        COLLECT_BONUSES,
        COLLECT_SCATTERS,
        COLLECT_WINNING_SPINS,
        HIGHEST_WIN,
        COLLECT_BIG_WINS,
        COLLECT_MEGA_WINS,
        COLLECT_ULTRA_WINS
    }
}
