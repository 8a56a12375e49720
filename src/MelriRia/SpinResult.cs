using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SpinResult : ISpinResult
	{
		public bool isFreeSpin;
		public string odds_id;

		public SpinResult(ResultSet resultSet) { throw new NotImplementedException(); }

		public void addLineWin(WinningSymbolsCombination winningSymbolsCombination) { throw new NotImplementedException(); }
		public void addSpecialWin(WinningSymbolsCombination winningSymbolsCombination) { throw new NotImplementedException(); }
		public long getReportTotalBetAmount() { throw new NotImplementedException(); }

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
		public SPIN_RESULT_TYPE spinResultType { get; set; }
		public long winAmount { get; set; }
	}
}
