/*
 * Four suits numbered 0 to 3, with NONE as 4.
 */
namespace MelriRia
{
    public enum eCardsSuit
    {
        HEARTS,
        DIAMONDS,
        CLUBS,
        SPADES,
        NONE
    }
}
