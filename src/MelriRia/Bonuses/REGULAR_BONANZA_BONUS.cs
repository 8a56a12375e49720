/*
 * Four regular bonus kinds, numbered 0 to 3 in declared order.
 */
namespace MelriRia.Bonuses
{
    public enum REGULAR_BONANZA_BONUS
    {
        VAULT,
        SPACE_GEMS,
        MEGABALL,
        BUBBLES
    }
}
