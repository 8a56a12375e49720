/*
 * Reel grid layouts numbered 0 to 9 in declared order; the names give rows by columns or the
 * height of each reel.
 */
namespace MelriRia
{
    public enum MachineTableType
    {
        TABLE_3X5,
        TABLE_4X5,
        TABLE_3X3,
        TABLE_1X3,
        TABLE_4X4X4X3X2,
        TABLE_3X4X4X4X3,
        TABLE_6X6,
        TABLE_3X3_CLASSIC_RETRO,
        TABLE_6X4,
        TABLE_6X5
    }
}
