/*
 * Sliding offer visual built from any number of string tags.
 */
namespace MelriRia
{
    public interface ISlidingOfferVisualController
    {
        void Construct(params string[] tags);
    }
}
