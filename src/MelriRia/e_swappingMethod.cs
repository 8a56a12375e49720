/*
 * Swapping methods with NONE as 0, followed by three modes.
 */
namespace MelriRia
{
    public enum e_swappingMethod
    {
        NONE,
        UNIFORM,
        NON_UNIFORM,
        SINGULAR
    }
}
