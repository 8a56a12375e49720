/*
 * Tag on one collected symbol recording the reward it added to the symbol side bar.
 */
namespace MelriRia
{
    public class SymbolSideBarSideExperienceData : ISideExperienceSymbolData
    {
        public Symbol symbol;
        public long addedReward;
        public SymbolSideBarSideExperienceData( long addedReward )
        {
            this.addedReward = addedReward;
        }
        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE; }
        }
    }
}
