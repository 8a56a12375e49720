/*
 * Carries the symbol data list of an on-reels-wild win and reports itself as a SIDE_EXPERIENCE win
 * of side type ON_REELS_WILD, the two values the displayer tests before it casts.
 */
using System.Collections.Generic;


namespace MelriRia
{
	public class OnReelsWildWin : ISideExperienceWin
	{
		long _winAmount;
		List<OnReelsWildSymbolData> _symbolsData;
		List<ISideExperienceResultData> _sideExperienceResultData;

		public OnReelsWildWin (
			List<OnReelsWildSymbolData> symbolsSideExperienceData)
		{
			_symbolsData = symbolsSideExperienceData;
		}

		public List<OnReelsWildSymbolData> getSymbolsSideExperienceData()
		{
			// Returns a new list each call, so callers can add or remove entries without changing
			// the stored list; the elements are shared.
			return new List<OnReelsWildSymbolData>(_symbolsData);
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

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.ON_REELS_WILD;
		}
	}
}
