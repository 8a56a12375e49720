/*
 * Two values: AGAIN is 0 and X2 is 1.
 */
namespace MelriRia
{
    public enum UnlimitedLengthEnum
    {
        AGAIN,
        X2
    }
}
