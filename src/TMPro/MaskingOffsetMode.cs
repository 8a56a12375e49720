/*
 * Mask offset units: Percentage 0 and Pixel 1.
 */
namespace TMPro
{
    public enum MaskingOffsetMode
    {
        Percentage,
        Pixel
    }
}
