/*
 * Internal ordering of bubble, gem, sandclock and bomb entries, numbered 0 to 8.
 */
namespace MelriRia.Bonuses
{
    internal enum PREFORDER
    {
        BUBBLE1,
        BUBBLE2,
        BUBBLE3,
        BUBBLE4,
        BUBBLEMED,
        BUBBLEBIG,
        GEM,
        SANDCLOCK,
        BOMB
    }
}
