/*
 * Carries a multiplier-wild win: its amount, its shared multiplier and the per-symbol wild data.
 * It reports fixed side-experience and multiplier-wilds types so that displayers can recognise and
 * cast it.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class WildMultiplierSideExperienceWin : ISideExperienceWin, IWin
	{
		private long winAmount = 0;
		/// <summary>
		/// Defaults to 1, but the constructor always overwrites it; the director passes 0 when it
		/// finds no multiplier result data.
		/// </summary>
		public long sharedMultiplier = 1;

		private List<WildMultiplierSideExperienceSymbolData> symbolsSideExperienceData;
		private List<ISideExperienceResultData> sideExperienceResultData;

		public WildMultiplierSideExperienceWin(long sharedMultiplier, long winAmount, List<WildMultiplierSideExperienceSymbolData> symbolsSideExperienceData)
		{
			this.sharedMultiplier = sharedMultiplier;
			this.winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN;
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
			get { return this.sideExperienceResultData; }
			set { this.sideExperienceResultData = value; }
		}
		
		public List<WildMultiplierSideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			// Returns a fresh copy on each call, so callers can't change the stored list; a null
			// stored list makes the copy constructor throw.
			return new List<WildMultiplierSideExperienceSymbolData>(symbolsSideExperienceData);
		}
	}
}
