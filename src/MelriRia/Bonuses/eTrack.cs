/*
 * Three track positions, from the leftmost at 0 to the right at 2.
 */
namespace MelriRia.Bonuses
{
    public enum eTrack
    {
        LeftMostTrack,
        MiddleTrack,
        RightTrack
    }
}
