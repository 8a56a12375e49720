/*
 * Reels First to Fifth are 0 to 4, so casting gives a zero-based reel index; All is 5.
 */
namespace MelriRia
{
    public enum eReel
    {
        First,
        Second,
        Third,
        Fourth,
        Fifth,
        All
    }
}
