/*
 * Result entry naming the symbol turned into wilds on this spin.
 */
namespace MelriRia {
    public class SymbolsToWildSideExperienceResultData : ISideExperienceResultData {
        public string sharedSymbolTag;
        public SideExperienceDataType type {
            get { return SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE; }
        }
    }
}
