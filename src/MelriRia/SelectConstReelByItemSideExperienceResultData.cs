/*
 * Per-spin result entry for this side experience, holding whether the spin is in free spins; the
 * director reads it after scatter display.
 */
using MelriRia;

namespace MelriRia {
    public class SelectConstReelByItemSideExperienceResultData : ISideExperienceResultData {
        public bool isInFreeSpins = false;

        public SelectConstReelByItemSideExperienceResultData (bool isInFreeSpins) {
            this.isInFreeSpins = isInFreeSpins;
        }

        public SideExperienceDataType type {
            get {
                return SideExperienceDataType.SELECT_CONST_REEL;
            }
        }
    }
}
