using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The result of a regular (non-cascading) spin as SpinResultsCalcualtor computes it: the
	/// result set, the line and special wins, and what the spin triggers.
	/// </summary>
	public class SpinResult : ISpinResult
	{
		public bool isFreeSpin;
		public string odds_id;

		/// <summary>
		/// Starts with empty win lists, so wins can be added at once.
		/// </summary>
		public SpinResult(ResultSet resultSet)
		{
			spinResultType = SPIN_RESULT_TYPE.REGULAR;
			this.resultSet = resultSet;
			lineWinsList = new List<WinningSymbolsCombination>();
			specialWins = new List<WinningSymbolsCombination>();
		}

		public void addLineWin(WinningSymbolsCombination lineWin)
		{
			lineWinsList.Add(lineWin);
		}

		public void addSpecialWin(WinningSymbolsCombination specialWin)
		{
			specialWins.Add(specialWin);
		}

		/// <summary>
		/// The credits the spin cost for the spin report: bet times lines, or 0 for a free spin.
		/// </summary>
		public long getReportTotalBetAmount()
		{
			if (isFreeSpin)
			{
				return 0;
			}
			return (long)bet * lines;
		}

		public int bet { get; set; }
		public BIG_WIN_TYPE bigWinType { get; set; }
		public BonusResult bonusResult { get; set; }
		public long flyingSackWinAmount { get; set; }
		public int freeSpins { get; set; }
		public bool hasBonus { get; set; }
		public bool hasJackpot { get; set; }
		public bool hasLevelUp { get; set; }
		public bool hasMysteryBox { get; set; }
		public bool hasRespin { get; set; }
		public bool hasScatter { get; set; }
		public bool hasSpecailSymbols { get; set; }
		public int highPayoutThreshold { get; set; }
		public eJackpotType jackpotType { get; set; }
		public long jackpotWin { get; set; }
		public long levelUpAmount { get; set; }
		public long lineWinAmount { get; set; }
		public List<WinningSymbolsCombination> lineWinsList { get; set; }
		public int lines { get; set; }
		public int lowPayoutThreshold { get; set; }
		public long mysteryBoxWin { get; set; }
		public ResultSet resultSet { get; set; }
		public SackWinType sackWinType { get; set; }
		public long score { get; set; }
		public long sideExperincesWins { get; set; }
		public List<WinningSymbolsCombination> specialWins { get; set; }
		public SPIN_RESULT_TYPE spinResultType { get; private set; }
		public long winAmount { get; set; }
	}
}
