/*
 * Marker that GenieSideExperience adds to a result set when Genie wilds are placed; it carries
 * only its type.
 */
namespace MelriRia
{
    public class GenieSideExperienceResultData : ISideExperienceResultData
    {
        
        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.GENIE_SIDE_EXPERIENCE;
            }
        }
    }
}
