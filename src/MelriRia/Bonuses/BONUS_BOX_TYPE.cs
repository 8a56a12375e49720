/*
 * Three bonus box kinds: REGULAR, QUICK and THEMED, numbered 0 to 2.
 */
namespace MelriRia.Bonuses
{
    public enum BONUS_BOX_TYPE
    {
        REGULAR,
        QUICK,
        THEMED
    }
}
