/*
 * Carries a Genie win from the director to the displayer: the amount, the data of the changed
 * symbols and the data of every marked symbol. It reports itself as a SIDE_EXPERIENCE win of side
 * type GENIE_WIN.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class GenieSideExperienceWin : ISideExperienceWin
    {


        private long m_winAmount;
        private List<GenieSideExperienceSymbolData> m_symbolsSideExperinceData;
        private List<GenieSideExperienceSymbolData> m_allSymbolsSideExperinceData;

        /// <summary>
        /// Not set by the constructor; it stays null until assigned through the property.
        /// </summary>
        private List<ISideExperienceResultData> m_sideExperienceResultData;

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get { return m_sideExperienceResultData; }
            set { m_sideExperienceResultData = value; }
        }

        public GenieSideExperienceWin(
            long winAmount,
            List<GenieSideExperienceSymbolData> symbolsSideExperienceData,
            List<GenieSideExperienceSymbolData> allSymbolsSideExperienceData)
        {
            this.m_winAmount = winAmount;
            this.m_allSymbolsSideExperinceData = allSymbolsSideExperienceData;
            this.m_symbolsSideExperinceData = symbolsSideExperienceData;
        }

        public List<GenieSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            // Returns a copy, so callers may change the list without touching the win's own.
            return new List<GenieSideExperienceSymbolData>(m_symbolsSideExperinceData);
        }

        public List<GenieSideExperienceSymbolData> getAllSymbolsSideExperienceData()
        {
            // Returns the stored list itself, the same instance the director built.
            return m_allSymbolsSideExperinceData;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.GENIE_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return m_winAmount;
        }

    }
}
