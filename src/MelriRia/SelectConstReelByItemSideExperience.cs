/*
 * Runs the collect-items feature during free spins. Each free spin counts and tags the collectable
 * items on every reel except reel 0, and any spin outside free spins resets the count. The highest
 * threshold the count has reached selects a constant-reel tag, which ModifyOddsData applies to the
 * symbol generator during free spins. When a spin crosses a threshold, matching symbols can be
 * upgraded, and symbols named for the end-of-free-spins animation are tagged. Scatter spins also
 * get a result-data entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class SelectConstReelByItemSideExperience : ISideExperience {
		private const int NUMBER_OF_REELS = 25;
		private const int REEL_HEIGHT = 1;
		private const int BET_PER_LINE = 1;

		private SpinResultsCalcualtor _spinResultsCalculator;
		private MachineSettings _machineSettings;
		private SelectConstReelByItemSideExperienceOdds _odds;
		private SymbolsGeneratorConstReel _symbolGenerator;
		/// <summary>
		/// Items collected so far in the current run of free spins.
		/// </summary>
		private int _itemsMatchCount;
		/// <summary>
		/// Set when this spin's collection crossed into a higher threshold, and cleared at the end
		/// of each collection pass.
		/// </summary>
		private bool _collectedGoldenVikingSymbol;
		private Dictionary<int, string> _thresholdReelTags;
		private Dictionary<int, string> _thresholdSymbolsToAnimateName;
		private SymbolsGeneratorConstReel symbolsGenerator;

		public SelectConstReelByItemSideExperience (SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings, ISymbolsGenerator symbolsGenerator) {
			_spinResultsCalculator = resultCalculator;
			_machineSettings = machineSettings;
			// The generator must be a SymbolsGeneratorConstReel, or this cast throws
			// InvalidCastException.
			_symbolGenerator = (SymbolsGeneratorConstReel)symbolsGenerator;
			this._odds = new SelectConstReelByItemSideExperienceOdds (machineSettings);
			_thresholdReelTags = new Dictionary<int, string> ();
			_thresholdSymbolsToAnimateName = new Dictionary<int, string> ();
			// Builds two lookups keyed by threshold: one to a reel tag and one to an animation
			// item name. Thresholds without a matching reel tag are dropped, and a repeated
			// threshold makes Dictionary.Add throw ArgumentException.
			for (int i = 0; i < _odds.thresholdsToChangeReelTag.Length; ++i) {
				if (_odds.reelTags.Length > i) {
					_thresholdReelTags.Add (_odds.thresholdsToChangeReelTag [i], _odds.reelTags [i]);
					_thresholdSymbolsToAnimateName.Add (_odds.thresholdsToChangeReelTag [i],_odds.ItemsToAnimateEndOfFreeSpinNames [i]);
				}
			}
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) {
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {

		}

		public int GetAdditionalFreeSpins() {
			return 0;
		}

		public void onGambleEnd(long gambleWin, long gambleBet) {

		}

		public bool canCompleteExperience () {
			return true;
		}

		public void onSpinEnded (ISpinResult spinResult) {

		}

		public bool canCompleteExperienceInCascade () {
			return true;
		}

		public long getReward () {
			return 0;
		}

		public bool shouldRewardScatter (ResultSet resultSet) {
			return false;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false) {
			if (inFreeSpin) {
				// Uses the count collected so far in this run of free spins.
				ApplyReelModifierOnFreeSpins (_itemsMatchCount);
			}
		}

		public void SetOddsData(List<OddsData> oddsData) {
			
		}

		public void Reset () {

		}

		public bool hasFollowUpSpin () {
			return false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins) {
			// Only the scatter flag of this calculation is used.
			SpinResult spinResult = _spinResultsCalculator.calculate (resultSet, BET_PER_LINE, NUMBER_OF_REELS, new Jackpot (1, 1, 1), resultSet.SackWin);
			if (spinResult.hasScatter) {
				resultSet.AddSideExperienceResultData (new SelectConstReelByItemSideExperienceResultData(true));
			}
			if (inFreeSpins) {
				ApplySelectConstReelIndividualSymbols (resultSet);
			} else {
				// Outside free spins the count starts over, so each run of free spins collects
				// from zero.
				_itemsMatchCount = 0;
			}
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet) {

		}

		private void ApplySelectConstReelIndividualSymbols (ResultSet resultSet) {
			ResultSymbolData[][] actualSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions ();

			// Reel 0 is skipped in both passes.
			for (int i = 1; i < actualSymbols.Length; ++i) {
				for (int j = 0; j < actualSymbols[i].Length; ++j) {
					ResultSymbolData symbol = actualSymbols [i] [j];
					// A name listed twice counts the same item twice.
					foreach(string symbolToCheck in _odds.itemsToCollectNames){
						if (symbol.itemIdentifier == symbolToCheck) {
							// Comparing the applied threshold before and after the increment
							// detects a crossing. With thresholds 5 and 10, a count going from 4
							// to 5 crosses, but one going from 5 to 6 does not.
							int thresholdBefore = FindAppliedReelThreshold ();
							_itemsMatchCount++;
							int thresholdAfter = FindAppliedReelThreshold ();
							if (thresholdBefore != thresholdAfter) {
								_collectedGoldenVikingSymbol = true;
							}
							symbol.AddSideExperienceData(new SelectConstReelByItemSideExperienceSymbolData(actualSymbols[i][j], true, true));
						}
					}
				}
			}
			for (int i = 1; i < actualSymbols.Length; ++i) {
				for (int j = 0; j < actualSymbols[i].Length; ++j) {
					ResultSymbolData symbol = actualSymbols [i] [j];
					foreach(string symbolToCheck in _odds.ItemsToAnimateEndOfFreeSpinNames){
						if (_collectedGoldenVikingSymbol) {
							// The upgraded name is the symbol's name plus the suffix from A.j.afs.
							// It replaces the symbol, with identifier 10, only if it is listed for
							// animation and its own threshold has been reached.
							string upgradedSymbolName = symbol.itemIdentifier + A.j.afs(67636);
							bool isSymbolToCheck = upgradedSymbolName == symbolToCheck;
							bool isThresholdReached = IsSymbolThresholdReached (upgradedSymbolName);
							if (isSymbolToCheck && isThresholdReached) {
								symbol.itemIdentifier = upgradedSymbolName;
								symbol.symbolIdentifier = 10;
							}
						}
						// This runs after any upgrade, so upgraded symbols are tagged as well.
						if (symbol.itemIdentifier == symbolToCheck) {
							symbol.AddSideExperienceData(new  SelectConstReelByItemSideExperienceSymbolData(symbol, false, true));
						}
					}
				}
			}
			_collectedGoldenVikingSymbol = false;
		}

		/// <summary>
		/// Example: with the lookup {5: A, 10: B} and a count of 7, the applied threshold is 5, so
		/// A is reached and B is not. A name missing from the lookup keeps 999999 and is never
		/// reached unless a threshold that large applies.
		/// </summary>
		private bool IsSymbolThresholdReached (string symbolName) {
			int currentAppliedReelThreshold = 0;
			int symbolThreshold = 999999;
			foreach (KeyValuePair<int, string> thresholdSymbol in _thresholdSymbolsToAnimateName) {
				if (thresholdSymbol.Value == symbolName) {
					symbolThreshold = thresholdSymbol.Key;
				}
				if (_itemsMatchCount >= thresholdSymbol.Key && thresholdSymbol.Key > currentAppliedReelThreshold) {
					currentAppliedReelThreshold = thresholdSymbol.Key;
				}
			}
			return symbolThreshold <= currentAppliedReelThreshold;
		}

		/// <summary>
		/// Returns the highest threshold not above the count, or 0 if there is none. With
		/// thresholds 5 and 10, counts 4, 7 and 12 give 0, 5 and 10. Keys of 0 or below are never
		/// chosen.
		/// </summary>
		private int FindAppliedReelThreshold () {
			int currentAppliedReelThreshold = 0;
			foreach (KeyValuePair<int, string> thresholdReelTag in _thresholdReelTags) {
				if (_itemsMatchCount >= thresholdReelTag.Key && thresholdReelTag.Key > currentAppliedReelThreshold) {
					currentAppliedReelThreshold = thresholdReelTag.Key;
				}
			}
			return currentAppliedReelThreshold;
		}

		private void ApplyReelModifierOnFreeSpins (int itemsMatchCount) {
			int appliedReelThreshold = FindAppliedReelThreshold ();
			// When no threshold has been reached, the generator keeps its current reel
			// definitions.
			if (appliedReelThreshold != 0) {
				string tag = _thresholdReelTags [appliedReelThreshold];
				_symbolGenerator.SetConstantReelsDefinitionsByTag (tag);
			}
		}

		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) {

		}

		public void addSideExperienceInitialData(ResultSet resultSet) {

		}

		public ISideExperienceOdds getSideExperinceOddsParser () {
			return null;
		}

		public void OnAddedFreeSpins(int freeSpins) {

		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult) {

		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult) {
		}
	}
}
