/*
 * Internal swipe result: Left, Right or None, numbered 0 to 2.
 */
namespace MelriRia
{
    internal enum SwipeDirection
    {
        Left,
        Right,
        None
    }
}
