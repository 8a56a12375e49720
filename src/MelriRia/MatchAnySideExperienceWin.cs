/*
 * Holds the result of a match-any side win: a fixed win amount plus the per-symbol match-any data
 * that produced it, and reports itself as a side-experience win of the match-any kind.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class MatchAnySideExperienceWin : ISideExperienceWin, IWin
	{
		private long _winAmount;
		private List<MatchAnySideExperienceSymbolData> symbolsSideExperienceData;
		/// <summary>
		/// Starts as null and stays null until a caller assigns it through
		/// SideExperienceResultData.
		/// </summary>
		private List<ISideExperienceResultData> _sideExperienceResultData;

		public MatchAnySideExperienceWin(long winAmount, List<MatchAnySideExperienceSymbolData> symbolsSideExperienceData)
		{
			_winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.MATCH_ANY_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return _winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get { return _sideExperienceResultData; }
			set { _sideExperienceResultData = value; }
		}

		public List<MatchAnySideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			// Returns a new list each call, so callers can add or remove entries without changing
			// the stored list.
			return new List<MatchAnySideExperienceSymbolData>(symbolsSideExperienceData);
		}
	}
}
