/*
 * Reports whether a swipeable animation can be skipped.
 */
namespace MelriRia
{
    public interface ISwipeableAnimationObject
    {
        bool canBeSkipped();
    }
}
