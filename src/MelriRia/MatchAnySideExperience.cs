using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The match-any side experience, which the spin services add when the machine's settings ask for
	/// it; it marks regular and special wilds in the result set. Before the wins are calculated a
	/// losing spin past the cooldown (matchAnyGenieCooldown spins since the last one) turns, with
	/// matchAnyGenieOdds, into special wilds (the volcano's meteors); otherwise, when wilds are active,
	/// a losing spin with matchAnyLoseOdds or a winning one with matchAnyWildOdds gets regular wilds.
	/// The number of wilds is drawn from matchAnyWildsWeights (weight i for i + 1 wilds), placed on
	/// distinct regular symbols. The wilds pay through the lines; the experience pays nothing itself,
	/// and it takes its odds from the machine's settings only (no server odds block).
	/// </summary>
	public class MatchAnySideExperience : ISideExperience
	{
		private SpinResultsCalcualtor resultCalculator;
		private List<string> regularSymbols = new List<string>();
		private SideExperiencesConfiguration configuration;
		private int numberOfLines;
		private string wildItemIdentifier;
		private int spinsSinceSpecialWilds;

		public MatchAnySideExperience(SpinResultsCalcualtor resultCalculator, SymbolDimensions[] regularSymbols, MachineSettings machineSettings)
		{
			this.resultCalculator = resultCalculator;
			foreach (SymbolDimensions regularSymbol in regularSymbols)
			{
				this.regularSymbols.Add(regularSymbol.itemIdentifier);
			}
			configuration = machineSettings.data.sideExperiencesConfiguration;
			numberOfLines = (int)machineSettings.NUMBER_OF_LINES;
			wildItemIdentifier = machineSettings.HEIGHT_CONFIGURATION.wildDimensions.itemIdentifier;
		}

		public ISideExperienceOdds getSideExperinceOddsParser() { return null; }

		public int GetAdditionalFreeSpins() { return 0; }
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) { }
		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet) { }
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) { }

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
			spinsSinceSpecialWilds++;
			if (stickyWilds)
			{
				return;
			}
			// A trial calculation at bet 1 tells whether the spin loses as drawn.
			SpinResult trial = resultCalculator.calculate(resultSet, 1, numberOfLines, new Jackpot(1, 1, 1), resultSet.SackWin);
			bool isLosing = trial.winAmount == 0 && !trial.hasScatter && !trial.hasBonus && !trial.hasJackpot;
			if (isLosing && spinsSinceSpecialWilds >= configuration.matchAnyGenieCooldown && Random.Range(0f, 1f) <= configuration.matchAnyGenieOdds)
			{
				spinsSinceSpecialWilds = 0;
				addWilds(resultSet, MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD);
			}
			else if (configuration.matchAnyIsWildActive && Random.Range(0f, 1f) <= (isLosing ? configuration.matchAnyLoseOdds : configuration.matchAnyWildOdds))
			{
				addWilds(resultSet, MatchAnySideExperienceSymbolData.matchExperienceType.REGULAR_WILD);
			}
		}

		private void addWilds(ResultSet resultSet, MatchAnySideExperienceSymbolData.matchExperienceType experienceType)
		{
			List<ResultSymbolData> candidates = new List<ResultSymbolData>();
			foreach (ResultSymbolData[] reel in resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions())
			{
				foreach (ResultSymbolData symbol in reel)
				{
					if (regularSymbols.Contains(symbol.itemIdentifier))
					{
						candidates.Add(symbol);
					}
				}
			}
			for (int count = getNumberOfWilds(); count > 0 && candidates.Count > 0; count--)
			{
				ResultSymbolData symbol = candidates[Random.Range(0, candidates.Count)];
				candidates.Remove(symbol);
				MatchAnySideExperienceSymbolData symbolData = new MatchAnySideExperienceSymbolData();
				symbolData.experienceType = experienceType;
				symbolData.origSymbolIdentifier = symbol.symbolIdentifier;
				symbolData.identifierWasChanged = true;
				symbol.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
				symbol.itemIdentifier = wildItemIdentifier;
				symbol.AddSideExperienceData(symbolData);
			}
		}

		/// <summary>
		/// Weighted pick: with the default weights {40, 25, 15, ...} one wild comes 40 times in 100.
		/// </summary>
		private int getNumberOfWilds()
		{
			int totalWeight = 0;
			foreach (int weight in configuration.matchAnyWildsWeights)
			{
				totalWeight += weight;
			}
			int roll = Random.Range(0, totalWeight);
			for (int i = 0; i < configuration.matchAnyWildsWeights.Length; i++)
			{
				roll -= configuration.matchAnyWildsWeights[i];
				if (roll < 0)
				{
					return i + 1;
				}
			}
			return 1;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) { }
		public void OnAddBonusToSpinResult(ISpinResult spinresult) { }
		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) { }
		public void OnAddedFreeSpins(int freeSpins) { }
		public void Reset() { }
		public void SetOddsData(List<OddsData> oddsData) { }
		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) { return false; }
		public void addSideExperienceInitialData(ResultSet resultSet) { }
		public bool canCompleteExperience() { return false; }
		public bool canCompleteExperienceInCascade() { return false; }
		public long getReward() { return 0; }
		public bool hasFollowUpSpin() { return false; }
		public void onGambleEnd(long gambleWin, long gambleBet) { }
		public void onSpinEnded(ISpinResult spinResult) { }
		public bool shouldRewardScatter(ResultSet resultSet) { return false; }
	}
}
