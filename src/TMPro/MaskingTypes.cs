/*
 * Mask modes off, hard and soft, numbered 0 to 2.
 */
namespace TMPro
{
    public enum MaskingTypes
    {
        MaskOff,
        MaskHard,
        MaskSoft
    }
}
