using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The match-any side experience, which the spin services add when the machine's settings ask for
	/// it; it marks regular and special wilds in the result set.
	/// </summary>
	public class MatchAnySideExperience : ISideExperience
	{
		public MatchAnySideExperience(SpinResultsCalcualtor resultCalculator, SymbolDimensions[] regularSymbols, MachineSettings machineSettings) { throw new NotImplementedException(); }

		public ISideExperienceOdds getSideExperinceOddsParser() { throw new NotImplementedException(); }

		public int GetAdditionalFreeSpins() { throw new NotImplementedException(); }
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) { throw new NotImplementedException(); }
		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet) { throw new NotImplementedException(); }
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) { throw new NotImplementedException(); }
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins) { throw new NotImplementedException(); }
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) { throw new NotImplementedException(); }
		public void OnAddBonusToSpinResult(ISpinResult spinresult) { throw new NotImplementedException(); }
		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) { throw new NotImplementedException(); }
		public void OnAddedFreeSpins(int freeSpins) { throw new NotImplementedException(); }
		public void Reset() { throw new NotImplementedException(); }
		public void SetOddsData(List<OddsData> oddsData) { throw new NotImplementedException(); }
		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) { throw new NotImplementedException(); }
		public void addSideExperienceInitialData(ResultSet resultSet) { throw new NotImplementedException(); }
		public bool canCompleteExperience() { throw new NotImplementedException(); }
		public bool canCompleteExperienceInCascade() { throw new NotImplementedException(); }
		public long getReward() { throw new NotImplementedException(); }
		public bool hasFollowUpSpin() { throw new NotImplementedException(); }
		public void onGambleEnd(long gambleWin, long gambleBet) { throw new NotImplementedException(); }
		public void onSpinEnded(ISpinResult spinResult) { throw new NotImplementedException(); }
		public bool shouldRewardScatter(ResultSet resultSet) { throw new NotImplementedException(); }
	}
}
