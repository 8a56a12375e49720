/*
 * Runs a puzzle collection feature across spins. After each spin's result is calculated, a
 * weighted roll may attach one of ten puzzle pieces to a random eligible jewel symbol. The spent
 * bet is summed over every spin. Once all ten pieces have been handed out, the next successful
 * roll adds a result whose reward is that summed bet times a configured modifier. Reset reports
 * the current progress, restores all ten pieces and switches to a different piece atlas, so each
 * puzzle round looks different from the one before it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PuzzleSideExperience : ISideExperience
	{
		private long _totalBet;
		private List<string> _miniSlotPieces;

		/// <summary>
		/// The odds object is created here with its defaults. It is also returned by
		/// getSideExperinceOddsParser, so when a caller parses odds into it, chanceToGetPiece and
		/// totalBetModifier change for this instance.
		/// </summary>
		private PuzzleSideExperienceOdds puzzleSideExperienceOdds = new PuzzleSideExperienceOdds();

		/// <summary>
		/// Starts empty, so the first getRandomAtlas call finds no atlas to exclude and can pick
		/// any of the three.
		/// </summary>
		private string _puzzlePieceAtlas = string.Empty;

		private readonly List<string> _availableAtlases = new List<string>()
		{
			"Puzzle_Vault_Filled",
			"Puzzle_Bonus_Filled",
			"Puzzle_Freegames_Filled"
		};

		/// <summary>
		/// Only result symbols whose itemIdentifier is in this list can receive a puzzle piece. See
		/// iseEligibleForPuzzlePiece.
		/// </summary>
		private readonly List<string> _availableSymbols = new List<string>()
		{
			"BlueJewelBar",
			"BlueJewelBell",
			"BlueJewelGem",
			"GreenJewelBar",
			"GreenJewelBell",
			"GreenJewelGem",
			"RedJewelBar",
			"RedJewelGem"
		};

		public PuzzleSideExperience()
		{
			_puzzlePieceAtlas = getRandomAtlas();
			initMiniSlotPieces();
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
																		List<WinningSymbolsCombination> specialWins)
		{

		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
		{

		}

		public void SetOddsData(List<OddsData> oddsData)
		{

		}

		public void onSpinEnded(ISpinResult spinResult)
		{
			// no-op
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return puzzleSideExperienceOdds;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{

		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		/// <summary>
		/// Copies the list and removes the current atlas, so the atlas that is returned always
		/// differs from the one in use. With three atlases, a reset chooses between the other two.
		/// </summary>
		private string getRandomAtlas()
		{
			List<string> atlases = new List<string>(_availableAtlases);
			int index = atlases.IndexOf(_puzzlePieceAtlas);
			if (index != -1)
			{
				atlases.RemoveAt(index);
			}

			// The int overload of Random.Range excludes the upper bound, so the index always falls
			// inside the list.
			int randomNumber = UnityEngine.Random.Range(0, atlases.Count);

			return atlases[randomNumber];
		}

		/// <summary>
		/// Rebuilds the full set of ten pieces. Each piece is removed when it is awarded, so the
		/// count left shows how far the puzzle has progressed.
		/// </summary>
		private void initMiniSlotPieces()
		{
			_miniSlotPieces = new List<string>()
			{
				"JewelFrame1",
				"JewelFrame2",
				"JewelFrame3",
				"JewelFrame4",
				"JewelFrame5",
				"JewelFrame6",
				"JewelFrame7",
				"JewelFrame8",
				"JewelFrame9",
				"JewelFrame10",
			};
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
			SymbolsArray mainGridSymbolsArray = resultSet.actualSymbolsArray;
			// Accumulates the bet on every spin, whether or not a piece is awarded. getReward
			// reads this sum.
			_totalBet += spentTotalBet;
			// Random.Range(0, n) with int bounds returns 0..n-1, so a piece is rolled with
			// probability 1/n. With the default of 10 that is a 10% chance per spin.
			bool canHaveAPuzzlePiece = Random.Range(0, puzzleSideExperienceOdds.chanceToGetPiece) == 0;
			if (canHaveAPuzzlePiece)
			{
				List<ResultSymbolData> mainSymbolsMatrix = mainGridSymbolsArray.getResultSymbolsListWithinDimensions();
				// If none of the listed jewel symbols landed, no piece is placed on this spin,
				// even though the roll succeeded.
				List<ResultSymbolData> eligibleSymbols = mainSymbolsMatrix.FindAll(iseEligibleForPuzzlePiece);
				if (0 < eligibleSymbols.Count)
				{
					int randomIndex = Random.Range(0, eligibleSymbols.Count);
					ResultSymbolData symbolsData = eligibleSymbols[randomIndex];

					int pieceIndex = Random.Range(0, _miniSlotPieces.Count);
					string piece = _miniSlotPieces[pieceIndex];
					// The piece is removed so it cannot be awarded twice.
					_miniSlotPieces.RemoveAt(pieceIndex);

					symbolsData.AddSideExperienceData(new PuzzleSideExperienceSymbolData(piece, _puzzlePieceAtlas));
					AnalyticsManager.instance.reportEventWithStandardParameters("slotRoute", new Dictionary<string, string> { { "event", "puzzlePieceEarned" }, { "remainingPuzzlePieces", _miniSlotPieces.Count.ToString() }, { "gamePart", SLOT.FREE_GAME_NAME } });
				}

				// Completion is only checked inside a successful roll, so a finished puzzle pays
				// out on the first successful roll after its last piece was placed. That can be
				// the same spin.
				if (canCompleteExperience())
				{
					resultSet.AddSideExperienceResultData(new PuzzleSideExperienceResultData(getReward()));
				}
			}
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{

		}

		public bool canCompleteExperience()
		{
			if (_miniSlotPieces.Count == 0)
			{
				return true;
			}

			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
		}

		public long getReward()
		{
			// Example: a summed bet of 50,000 with the default modifier of 0.01 gives 50,000 ×
			// 0.01 = 500. The cast to long drops any fraction.
			return (long)(_totalBet * puzzleSideExperienceOdds.totalBetModifier);
		}

		public void Reset()
		{
			// The report is sent before the state is cleared, so it carries the piece count and
			// reward from the round that is ending.
			AnalyticsManager.instance.reportEventWithStandardParameters("slotRoute", new Dictionary<string, string> { { "event", "puzzleReset" }, { "remainingPuzzlePieces", _miniSlotPieces.Count.ToString() }, { "gamePart", getReward().ToString() } });
			_totalBet = 0;
			initMiniSlotPieces();
			_puzzlePieceAtlas = getRandomAtlas();
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			// no-op
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
			// no-op
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
		{
			// no-op
		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult)
		{
			// no-op
		}

		private bool iseEligibleForPuzzlePiece(ResultSymbolData symbol)
		{
			return _availableSymbols.Contains(symbol.itemIdentifier);
		}
	}
}
