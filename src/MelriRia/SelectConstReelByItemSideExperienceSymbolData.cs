/*
 * Per-symbol entry for this side experience, saying whether the symbol is a collectible shot to
 * the bar and whether it gets the wild animation.
 */
using MelriRia;

namespace MelriRia {
    public class SelectConstReelByItemSideExperienceSymbolData : ISideExperienceSymbolData {

		public bool isCollectible = false;
        public bool shouldAnimateEndOfFreeSpin = false;
        public ResultSymbolData resultSymbolData = null;
        /// <summary>
        /// The constructor leaves this unset; the controller uses its transform, so it must be
        /// assigned before animation.
        /// </summary>
        public Symbol symbol = null;

        public SelectConstReelByItemSideExperienceSymbolData (ResultSymbolData resultSymbolData, bool isDiamond, bool shouldAnimateEndOfFreeSpin) {
            this.resultSymbolData = resultSymbolData;
			this.isCollectible = isDiamond;
            this.shouldAnimateEndOfFreeSpin = shouldAnimateEndOfFreeSpin;
        }

        public SideExperienceDataType type {
            get {
                return SideExperienceDataType.SELECT_CONST_REEL;
            }
        }
    }
}
