/*
 * Bubble kinds with explicit integer values: 1 to 3 for the sizes, negative for BOMB and
 * FREEZE_TIME, and 50 for GEM.
 */
namespace MelriRia.Bonuses
{
    public enum BUBBLE_TYPE
    {
        BUBBLE_S = 1,
        BUBBLE_M = 2,
        BUBBLE_L = 3,
        BOMB = -2,
        FREEZE_TIME = -1,
        GEM = 50
    }
}
