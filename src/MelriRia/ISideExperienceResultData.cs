/*
 * Side feature result data that is tagged only by its SideExperienceDataType.
 */
namespace MelriRia
{
    public interface ISideExperienceResultData
    {
        SideExperienceDataType type { get; }
    }
}
