using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Wild Dragon win: the symbols that the dragon turns into dragon wilds (a completed
	/// experience) or the dragon wild it teases. It pays nothing itself: the wilds count in the
	/// spin's line wins.
	/// </summary>
	public class WildDragonSideExperienceWin : ISideExperienceWin
	{
		private bool experienceCompleted;
		private List<WildDragonSideExperienceSymbolData> symbolsData;

		public WildDragonSideExperienceWin(bool experienceCompleted, List<WildDragonSideExperienceSymbolData> symbolsData)
		{
			this.experienceCompleted = experienceCompleted;
			this.symbolsData = symbolsData;
		}

		public bool ExperienceCompleted
		{
			get { return experienceCompleted; }
		}

		public List<WildDragonSideExperienceSymbolData> getSymbolsData()
		{
			return symbolsData;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return 0;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.WILD_DRAGON_WIN;
		}
	}
}
