/*
 * Blend modes normal, additive, multiply and screen, numbered 0 to 3.
 */
namespace Spine
{
    public enum BlendMode
    {
        normal,
        additive,
        multiply,
        screen
    }
}
