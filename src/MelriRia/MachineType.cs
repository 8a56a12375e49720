/*
 * Machine kinds where SLOT_MACHINE, NORMAL and STEPPER are aliases of SPIN, so all four are 0 and
 * compare equal.
 */
namespace MelriRia
{
    public enum MachineType
    {
        SPIN,
        CASCADE,
        CLASSIC,
        CLIFFHANGER,
        SLOT_MACHINE = SPIN,
        NORMAL = SPIN,
        STEPPER = SPIN
    }
}
