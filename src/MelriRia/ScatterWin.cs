/*
 * Holds a scatter win's coin amount plus free-spin adjustments that callers set after
 * construction; both counts start at 0.
 */
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
	public class ScatterWin : IWin
	{
		private WIN_TYPE _type;
		private long _winAmount;
		private int addtionalFreeSpins;
		private int decreaseFreeSpins;

		public ScatterWin (long winAmount)
		{
			_type = WIN_TYPE.SCATTER;
			_winAmount = winAmount;
		}

		public int AdditionalFreeSpins
		{
			get
			{
				// Negative values are clamped to 0 on read and stored back, so a set of -3 reads
				// as 0; DecreaseFreeSpins has no such clamp.
				if (addtionalFreeSpins < 0)
				{
					addtionalFreeSpins = 0;
				}

				return addtionalFreeSpins;
			}

			set
			{
				addtionalFreeSpins = value;
			}
		}

		public int DecreaseFreeSpins
		{
			get
			{
				return decreaseFreeSpins;
			}

			set
			{
				decreaseFreeSpins = value;
			}
		}

		public WIN_TYPE getWinType()
		{
			return _type;
		}
		
		public long getWinAmount()
		{
			// Returns the coin amount only; free-spin changes are carried separately.
			return _winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
	}
}
