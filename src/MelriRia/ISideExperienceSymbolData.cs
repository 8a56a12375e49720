/*
 * Side feature symbol data that is tagged only by its SideExperienceDataType.
 */
namespace MelriRia
{
    public interface ISideExperienceSymbolData
    {
        SideExperienceDataType type { get; }
    }
}
