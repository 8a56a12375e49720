/*
 * Marks a result set as holding free-spin number generator data, carrying only its type.
 */
namespace MelriRia
{
    public class FreeSpinNumberGeneratorResultData : ISideExperienceResultData
    {
        public SideExperienceDataType type { get { return SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR; } }
    }
}
