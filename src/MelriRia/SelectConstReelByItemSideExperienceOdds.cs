/*
 * Reads the collect-and-change-reel configuration for one machine and exposes it through public
 * arrays. The constructor takes four arrays from the machine settings into private fields.
 * SetOddsToOriginal then assigns the same array references to the public fields, so both sets of
 * fields point to the same data. The animation controller reads thresholdsToChangeReelTag from
 * here.
 */
using System.Collections.Generic;
using MelriRia;
using SimpleJSON;

namespace MelriRia {
    class SelectConstReelByItemSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug {
        /// <summary>
        /// Collectible counts: an index counts as reached once the shot count is at or above its
        /// value, as checked by the controller's trail loop.
        /// </summary>
        public int[] thresholdsToChangeReelTag;
        public string[] reelTags;
		public string[] itemsToCollectNames;
		public string[] ItemsToAnimateEndOfFreeSpinNames;

        private Dictionary<int, string> m_reelDict;
        private string[] m_itemsToCollectNames;
        private int[] m_thresholdsToChangeTag;
        private string[] m_reelTags;
		private string[] m_itemsToDestroyNames;

        public SelectConstReelByItemSideExperienceOdds (MachineSettings machineSettings) {
            m_thresholdsToChangeTag = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ThresholdsToChangeReelTag;
            m_reelTags = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ReelTags;
            m_itemsToCollectNames = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ItemsToCollectNames;
			m_itemsToDestroyNames = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ItemsToAnimateEndOfFreeSpinNames;

            SetOddsToOriginal ();
        }
        private void SetOddsToOriginal() {
            thresholdsToChangeReelTag = m_thresholdsToChangeTag;
            reelTags = m_reelTags;
            itemsToCollectNames = m_itemsToCollectNames;
			ItemsToAnimateEndOfFreeSpinNames = m_itemsToDestroyNames;
        }
        public void Parse(JSONObject jsonObject) {}

        /// <summary>
        /// The unique name and the data type both come from the SELECT_CONST_REEL enum value, and
        /// no identifier is given.
        /// </summary>
        public string getOddsUniqueName() {
            return SideExperienceDataType.SELECT_CONST_REEL.ToString();
        }
        public SideExperienceDataType getDataType() {
            return SideExperienceDataType.SELECT_CONST_REEL;
        }
        public string getOddsIdentifier() {
            return null;
        }

        public void SetOddsToDebug() {}
        public void ResetOddsToOriginal() {}
    }
}
