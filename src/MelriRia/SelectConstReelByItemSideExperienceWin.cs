/*
 * Describes one win of the select-const-reel side experience. The win type and side win type it
 * reports are fixed; the amount and the per-symbol data come from the constructor. The result data
 * list is set and read from outside.
 */
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
	public class SelectConstReelByItemSideExperienceWin : ISideExperienceWin
	{
		public ISpinResult spinResult;
		private long winAmount;
		private List<SelectConstReelByItemSideExperienceSymbolData> symbolsSideExperienceData;
		private List<ISideExperienceResultData> resultData;

		public SelectConstReelByItemSideExperienceWin(long winAmount, List<SelectConstReelByItemSideExperienceSymbolData> symbolsSideExperienceData)
		{
			this.symbolsSideExperienceData = symbolsSideExperienceData;
			this.winAmount = winAmount;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SELECT_CONST_REEL;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return this.winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get { return resultData; }
			set { resultData = value; }
		}

		public List<SelectConstReelByItemSideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			// Returns a new list, so callers can add or remove entries without changing the win's
			// own list. The data objects in it are still shared.
			return new List<SelectConstReelByItemSideExperienceSymbolData>(symbolsSideExperienceData);
		}
	}
}
