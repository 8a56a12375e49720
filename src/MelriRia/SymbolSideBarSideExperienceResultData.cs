/*
 * Wraps one SymbolSideExperienceData snapshot, fixed at construction, as result data for the
 * symbol side bar.
 */
namespace MelriRia
{
    public class SymbolSideBarSideExperienceResultData : ISideExperienceResultData
    {
        public SymbolSideBarSideExperienceResultData( SymbolSideExperienceData data )
        {
            this.data = data;
        }
        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE; }
        }

        public SymbolSideExperienceData data { get; private set; }
    }
}
