/*
 * ROCK, PAPER and SCISSORS as 0, 1 and 2.
 */
namespace MelriRia.Bonuses
{
    public enum WeaponTypes
    {
        ROCK,
        PAPER,
        SCISSORS
    }
}
