/*
 * Side experience win of type SIDE_EXPERIENCE and side type SYMBOL_ODDS_SCATTER_CHANGE, carrying a
 * fixed amount, one result record and whether it is shown after the lines.
 */
namespace MelriRia
{
    using System.Collections.Generic;
    
    public class SymbolOddsScatterChangeSideExperienceWin : ISideExperienceWin
    {
		/// <summary>
		/// Not set by the constructor; stays null until assigned, as the director's
		/// addExperienceDataToWin does.
		/// </summary>
		private List<ISideExperienceResultData> sideExperienceResultData;
		private long winAmount;
		private SymbolOddsScatterChangeSideExperienceResultData data;
        private bool isAfterLineShow;
		
		public SymbolOddsScatterChangeSideExperienceWin(long winAmount, SymbolOddsScatterChangeSideExperienceResultData data, bool afterLines)
        {
			this.winAmount = winAmount;
			this.data = data;
            this.isAfterLineShow = afterLines;
        }
		
		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get { return sideExperienceResultData; }
			set { sideExperienceResultData = value; }
		}

        /// <summary>
        /// Settable after construction, unlike the amount and the record.
        /// </summary>
        public bool IsAfterLineShow
        {
            get { return isAfterLineShow; }
            set { isAfterLineShow = value; }
        }

        public SymbolOddsScatterChangeSideExperienceResultData getSymbolsSideExperienceData()
		{
			return data;
       	}

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SYMBOL_ODDS_SCATTER_CHANGE;
        }
		
		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		
		public long getWinAmount()
		{
			return winAmount;
		}
    }
}
