/*
 * Holds the amount of a mystery-box win; getWinType returns MYSTERY_BOX directly instead of a
 * stored field.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class MysteryBoxWin : IWin
	{	
		private long winAmount;

		public MysteryBoxWin(long winAmount)
		{
			this.winAmount = winAmount;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.MYSTERY_BOX;
		}

		public long getWinAmount()
		{
			return winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
	}
}
