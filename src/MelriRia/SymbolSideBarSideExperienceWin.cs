/*
 * Carries one side-bar win. It holds the result data with bar progress and reward, plus the
 * symbols' side-bar entries. That list is copied on construction and copied again on every read,
 * so callers cannot alter the stored list. The win pays data.currentReward only when data.progress
 * equals 1.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class SymbolSideBarSideExperienceWin : ISideExperienceWin
    {
        /// <summary>
        /// Not set by the constructor, so it stays null unless assigned through the property.
        /// </summary>
        private List<ISideExperienceResultData> _SideExperienceResultData;

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get
            {
                return _SideExperienceResultData;
            }
            set
            {
                _SideExperienceResultData = value;
            }
        }
        public SymbolSideExperienceData data;

        private List<SymbolSideBarSideExperienceData> symbolsSideExperienceData;

        public SymbolSideBarSideExperienceWin(SymbolSideExperienceData data, List<SymbolSideBarSideExperienceData> symbolsSideExperienceData)
        {
            this.data = data;
            this.symbolsSideExperienceData = new List<SymbolSideBarSideExperienceData>(symbolsSideExperienceData);
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        /// <summary>
        /// Example: progress 1 with currentReward 500 returns 500; any other progress returns 0,
        /// even when currentReward is set.
        /// </summary>
        public long getWinAmount()
        {
            if (data.progress == 1)
            {
                return data.currentReward;
            }
            else
            {
                return 0;
            }
        }

        public List<SymbolSideBarSideExperienceData> getSymbolsSideExperienceData()
        {
            return new List<SymbolSideBarSideExperienceData>(this.symbolsSideExperienceData);
        }
    }
}
