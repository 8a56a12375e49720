/*
 * Holds an all-ways-wild win: a fixed amount and the per-symbol experience data. It reports
 * WIN_TYPE.SIDE_EXPERIENCE and SIDE_WIN_TYPE.ALLWAYS_WILD_WIN so displayers can recognise it and
 * cast to it.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class AllwaysWildSideExperienceWin : ISideExperienceWin
	{
		/// <summary>
		/// The constructor does not fill this; it stays null until the property setter is used.
		/// </summary>
		List<ISideExperienceResultData> _sideExperienceResultData;
		long _winAmount = 0;
		List<AllWaysWildSideExperienceSymbolData> _symbolsSideExperienceData;


		public AllwaysWildSideExperienceWin(long winAmount, List<AllWaysWildSideExperienceSymbolData> symbolsSideExperienceData)
		{
			_winAmount = winAmount;
			_symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public WIN_TYPE getWinType()
		{
			return (WIN_TYPE.SIDE_EXPERIENCE);
		}

		public long getWinAmount()
		{
			return (_winAmount);
		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			get {
				return _sideExperienceResultData;
			}
			set {
				_sideExperienceResultData = value;
			}
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return (SIDE_WIN_TYPE.ALLWAYS_WILD_WIN);
		}

		public List<AllWaysWildSideExperienceSymbolData> getSymbolsSideExperienceData ()
		{
			// Returns a new list, so callers can add or remove entries without changing the stored
			// list; the elements themselves are shared.
			return new List<AllWaysWildSideExperienceSymbolData> (_symbolsSideExperienceData);
		}
	}
}
