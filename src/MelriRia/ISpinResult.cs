using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The outcome of one spin as the spin services report it (SpinResult, CascadingSpinResult): the
	/// result set, the wins of each kind, and what the spin triggers.
	/// </summary>
	public interface ISpinResult
	{
		int bet { get; set; }
		BIG_WIN_TYPE bigWinType { get; set; }
		BonusResult bonusResult { get; set; }
		long flyingSackWinAmount { get; set; }
		int freeSpins { get; set; }
		bool hasBonus { get; set; }
		bool hasJackpot { get; set; }
		bool hasLevelUp { get; set; }
		bool hasMysteryBox { get; set; }
		bool hasRespin { get; set; }
		bool hasScatter { get; set; }
		bool hasSpecailSymbols { get; set; }
		int highPayoutThreshold { get; set; }
		eJackpotType jackpotType { get; set; }
		long jackpotWin { get; set; }
		long levelUpAmount { get; set; }
		long lineWinAmount { get; set; }
		List<WinningSymbolsCombination> lineWinsList { get; set; }
		int lines { get; set; }
		int lowPayoutThreshold { get; set; }
		long mysteryBoxWin { get; set; }
		ResultSet resultSet { get; set; }
		SackWinType sackWinType { get; set; }
		long score { get; set; }
		long sideExperincesWins { get; set; }
		List<WinningSymbolsCombination> specialWins { get; set; }
		SPIN_RESULT_TYPE spinResultType { get; }
		long winAmount { get; set; }
	}
}
