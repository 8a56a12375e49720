using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Expanded-wilds win: the symbols of the reels that turn fully wild, reel by reel, top first.
	/// It pays nothing itself: the wilds count in the spin's line wins.
	/// </summary>
	public class WildExpandedSideExperienceWin : ISideExperienceWin
	{
		private List<WildExpandedSideExperienceSymbolData> symbolsData;

		public WildExpandedSideExperienceWin(List<WildExpandedSideExperienceSymbolData> symbolsData)
		{
			this.symbolsData = symbolsData;
		}

		public List<WildExpandedSideExperienceSymbolData> getSymbolsData()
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
			return SIDE_WIN_TYPE.EXPANDED_WILDS_WIN;
		}
	}
}
