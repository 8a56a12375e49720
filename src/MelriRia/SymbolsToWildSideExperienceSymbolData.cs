/*
 * Per-symbol record of the identifier a symbol had before it became wild.
 */
namespace MelriRia {
    public class SymbolsToWildSideExperienceSymbolData : ISideExperienceSymbolData {
        public Symbol symbol;
        public Reel reel;
        public int preSymbolType;

        public SideExperienceDataType type {
            get { return SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE; }
        }
    }
}
