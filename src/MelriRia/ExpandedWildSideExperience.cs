/*
 * Turns wild symbols (identifier 10) in a spin result into expanded wild reels or into random
 * normal symbols. ModifyResultSetBeforeCalculation scans the visible grid and hands each wild on
 * zero-based reels 1 to 3 to ModifyExtendedReel. It replaces wilds on every other reel through
 * ChangeSymbolToNormalRandom. addSideExperienceInitialData applies only that replacement, to the
 * full symbol array. The scan shares reelsSymbols and modifiedReels with its helpers, and odds
 * given to SetOddsData drive the replacement picks. The other interface members return fixed
 * values or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Utils;
using MideLio.Utils;

namespace MelriRia
{
	public class ExpandedWildSideExperience : ISideExperience
	{
		/// <summary>
		/// One flag per reel of the current scan, set once the reel has been handled so that later
		/// wilds on the same reel leave it alone.
		/// </summary>
		bool[] modifiedReels;
		ResultSymbolData[][] reelsSymbols;
		List<OddsData> oddsData;
		SymbolsGenerator symbolsGenerator;
		bool isOnlyDuringFreeSpins;
		/// <summary>
		/// Zero-based reel indexes where a wild may expand; a wild on any other reel is replaced.
		/// </summary>
		List<int> wildReelsIndexes = new List<int>{1, 2, 3};
		/// <summary>
		/// Item identifiers that replacement picks are limited to; AreAnyNormalSymbolsPresent also
		/// lets these stand on a reel that turns fully wild.
		/// </summary>
		List<string> allowedNormalSymbols = new List<string>{ "NOR0", "NOR1", "NOR2", "NOR3", "NOR4", "NOR5", "NOR6", "NOR7", "BLU", "RED", "GREEN"};

		public ExpandedWildSideExperience (ISymbolsGenerator i_SymbolsGenerator, bool isOnlyDuringFreeSpins = false)
		{
			this.isOnlyDuringFreeSpins = isOnlyDuringFreeSpins;
			// The cast to the concrete SymbolsGenerator throws InvalidCastException if another
			// ISymbolsGenerator implementation is passed.
			symbolsGenerator = (SymbolsGenerator) i_SymbolsGenerator;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
		{
			return false;
		}
		
		public bool shouldRewardScatter (ResultSet resultSet)
		{
			return false;
		}
		
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			return;
		}
		
		public int GetAdditionalFreeSpins ()
		{
			return 0;
		}
		
		public void onGambleEnd (long gambleWin, long gambleBet)
		{
			return;
		}
		
		public ISideExperienceOdds getSideExperinceOddsParser ()
		{
			return null;
		}
		
		public void ModifyOddsData (List<OddsData> oddsData, bool inFreeSpin = false)
		{
			return;
		}

		public void SetOddsData (List<OddsData> oddsData)
		{
			this.oddsData = oddsData;
		}
		
		public void onSpinEnded (ISpinResult spinResult)
		{
			return;
		}
		
		public bool hasFollowUpSpin ()
		{
			return false;
		}
		
		public bool canCompleteExperience ()
		{
			return true;
		}
		
		public bool canCompleteExperienceInCascade ()
		{
			return false;
		}
		
		public void Reset ()
		{
			return;
		}
		
		public long getReward ()
		{
			return 0;
		}

		public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
			// With the free-spins-only flag unset this runs on every spin; with it set, only when
			// inFreeSpins is true.
			if (!isOnlyDuringFreeSpins || inFreeSpins) 
			{
				WildExpandedSideExperienceResultData wildExpandedSideExperienceResultData = new WildExpandedSideExperienceResultData ();

				bool hasWilds = false;

				reelsSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions ();
				// New flags on each call, so a reel expanded on an earlier spin is handled again.
				modifiedReels = new bool[reelsSymbols.Length];

				for (int reelIndex = 0; reelIndex < reelsSymbols.Length; reelIndex++) {
					for (int rowIndex = 0; rowIndex < reelsSymbols[reelIndex].Length; rowIndex++) {

						if (reelsSymbols[reelIndex][rowIndex].symbolIdentifier == 10) {	
							if (wildReelsIndexes.Contains (reelIndex)) {
								// hasWilds turns true for any wild on a listed reel, whether
								// ModifyExtendedReel expands that reel or replaces its wilds.
								ModifyExtendedReel (reelIndex);
								hasWilds = true;
							} else {
								ChangeSymbolToNormalRandom (reelsSymbols[reelIndex][rowIndex], reelIndex);
							}
						}
					}
				}

				// The result data is added at most once per spin, however many reels expanded.
				if (hasWilds) {
					resultSet.AddSideExperienceResultData (wildExpandedSideExperienceResultData);
				}
			}
		}

		public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
			return;
		}
		
		public void ModifyResultSetAfterMoreCalculation (ResultSet resultSet, long totalBet, bool stickyWilds, long winAmount)
		{
			return;
		}
		
		/// <summary>
		/// Clears wilds from reels outside 1 to 3 in the full symbol array; wilds on reels 1 to 3
		/// stay as they are and are not expanded here.
		/// </summary>
		public void addSideExperienceInitialData (ResultSet resultSet)
		{
			for (int reelIndex = 0; reelIndex < resultSet.actualSymbolsArray.resultSymbols.Length; reelIndex++) {
				for (int rowIndex = 0; rowIndex < resultSet.actualSymbolsArray.resultSymbols[reelIndex].Length; rowIndex++) {
					if (resultSet.actualSymbolsArray.resultSymbols[reelIndex][rowIndex].symbolIdentifier.Equals (10)) {	
						if (!wildReelsIndexes.Contains (reelIndex)) {
							ChangeSymbolToNormalRandom (resultSet.actualSymbolsArray.resultSymbols[reelIndex][rowIndex], reelIndex);
						}
					}
				}
			}
		}
		
		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
			return;
		}

		void ModifyExtendedReel (int reelIndex)
		{
			// Integer division picks the middle row: 3 rows give index 1, and 4 rows give index 2.
			int middleRowIndex = reelsSymbols[reelIndex].Length / 2;

			// After an expansion every row of the reel is identifier 10, so the outer scan meets
			// more wilds on it; this guard stops a second pass.
			if (!modifiedReels [reelIndex]) {
				bool normalFound = AreAnyNormalSymbolsPresent (reelIndex);

				modifiedReels [reelIndex] = true;

				for (int i = 0; i < reelsSymbols[reelIndex].Length; i++) {
					// Read before the overwrite so the side data records the symbol each row held
					// before it turned wild.
					string originalNonWildSymbolIdentifier = reelsSymbols[reelIndex][i].itemIdentifier;
					int originalNonWildSymbolType = reelsSymbols[reelIndex][i].symbolIdentifier;

					if (!normalFound) {
						reelsSymbols[reelIndex][i].itemIdentifier = "WILD";
						reelsSymbols[reelIndex][i].symbolIdentifier = 10;
						bool isMiddleRow = i == middleRowIndex;
						reelsSymbols[reelIndex][i].AddSideExperienceData (new WildExpandedSideExperienceSymbolData (originalNonWildSymbolIdentifier, originalNonWildSymbolType, isMiddleRow, reelIndex));
					} else { 
						// Some symbol on this reel blocks expansion, so each wild on it is swapped
						// for a random allowed symbol instead.
						if (reelsSymbols[reelIndex][i].symbolIdentifier == 10) {
							ChangeSymbolToNormalRandom (reelsSymbols[reelIndex][i], reelIndex);
						}
					}
				}
			}
		}

		void ChangeSymbolToNormalRandom (ResultSymbolData resultSymbol, int reelIndex)
		{
			// Without odds from SetOddsData the pick is always NORMAL_8 with identifier 7.
			if (oddsData == null) {
				resultSymbol.itemIdentifier = OddsData.SYMBOLS.NORMAL_8.ToString(); 
				resultSymbol.symbolIdentifier = 7;
			} else {
				// Needs an odds entry for every reel index that can hold a replaced wild; the pick
				// is limited to allowedNormalSymbols.
				SymbolOddsData symbolOdds = symbolsGenerator.GetNormalSymbolByOdds (oddsData [reelIndex], allowedNormalSymbols);

				resultSymbol.itemIdentifier = symbolOdds.itemIdentifier; 
				resultSymbol.symbolIdentifier = (int)symbolOdds.symbolType;
			}
		}

		bool AreAnyNormalSymbolsPresent (int reelIndex)
		{
			bool normalPresent = false;

			for (int rowIndex = 0; rowIndex < reelsSymbols[reelIndex].Length; rowIndex++) {
				// A row blocks expansion only if its item is outside allowedNormalSymbols and it
				// is not a wild; e.g. a reel of NOR1, WILD and BLU returns false and expands.
				if (!allowedNormalSymbols.Contains (reelsSymbols [reelIndex] [rowIndex].itemIdentifier)) {
					if (!reelsSymbols [reelIndex] [rowIndex].symbolIdentifier.Equals (10)) {// Wild
						normalPresent = true;
						break;
					}
				}
			}

			return normalPresent;
		}

		public void OnAddedFreeSpins (int freeSpins)
		{
			return;
		}

		public void OnAddFlyingSackToSpinResult (ISpinResult spinResult)
		{
			return;
		}
		
		public void OnAddBonusToSpinResult (ISpinResult spinResult)
		{
			return;
		}
	}
}
