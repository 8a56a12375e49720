/*
 * Feeds race scoring from a machine's spins and gambles. ModifyResultSetAfterCalculation decides
 * whether the spin's per-line bet falls within the race's bet range. onSpinEnded then updates the
 * race manager's bet and win totals and its score, and only does so when this machine takes part
 * in an enabled race and the bet qualified. The score rule depends on the race type that
 * onSpinEnded reads from the manager. onGambleEnd reuses that race type and the same qualification
 * flag, so it relies on onSpinEnded having run first.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class RaceSideExperience : ISideExperience
	{
		private const int _RACE_LINES = 25;
		private const int _RACE_MIN_BB = 1;
		private const int _RACE_MAX_BB = 1;
		private const int _NORMAL_MIN_BB = 0;
		private const int _NORMAL_MAX_BB = 0;

		private string _pandaRaceType;
		private ePandaRaceType _pandaRace;

		private SpinResultsCalcualtor _spinResultsCalculator;
		private MachineSettings _machineSettings;
		private RaceManager raceManager;

		private bool _raceBetAllowed;
		private long _spentTotalBet;
		private int _currentBetSequenceId;

		public RaceSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor resultCalculator, RaceManager raceManager )
		{
			_spinResultsCalculator = resultCalculator;
			_machineSettings = machineSettings;
			this.raceManager = raceManager;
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

		public void ModifyResultSetAfterCalculation(ResultSet resultSet,
			long spentTotalBet,
			bool stickyWilds,
			long winAmount,
			long totalBet)
		{
			// Stored here so that onSpinEnded can add it to the race totals later.
			_spentTotalBet = spentTotalBet;
			// Integer division: a total bet of 2,500 on 25 lines gives a line bet of 100. Any
			// remainder is discarded.
			long lineBet = (totalBet / (int)_machineSettings.NUMBER_OF_LINES);
			// Cleared before the check, so any bet outside [minimalRaceBet, maximalRaceBet] (both
			// ends inclusive) disqualifies this spin.
			_raceBetAllowed = false;
			if (lineBet >= raceManager.minimalRaceBet)
				if (lineBet <= raceManager.maximalRaceBet)
					_raceBetAllowed = true;
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
			// only work if the current machine is part of the race
			if (is_raceAvailable())
			{
				raceManager.totalBetProperty += _spentTotalBet;
				raceManager.totalWinsProperty += spinResult.winAmount;
				raceManager.tryToReportOnInterval();

				long spinWinCoins = spinResult.winAmount;
				_pandaRaceType = raceManager.getPandaRaceType;
				// The race type string is upper-cased and parsed into the enum. Enum.Parse throws
				// if the string names no member.
				_pandaRace = (ePandaRaceType)Enum.Parse(typeof(ePandaRaceType), _pandaRaceType.ToUpper());

				switch (_pandaRace)
				{
					case ePandaRaceType.COLLECT_BONUSES:
						if (spinResult.hasBonus)
							raceManager.score += 1;
						break;

					case ePandaRaceType.COLLECT_COINS:
						raceManager.score = raceManager.score + spinWinCoins;
						break;

					case ePandaRaceType.HIGHEST_WIN:
						if (spinWinCoins > raceManager.score)
							raceManager.score = spinWinCoins;
						break;

					case ePandaRaceType.COLLECT_SCATTERS:
						if (spinResult.hasScatter)
							raceManager.score += 1;
						break;

					case ePandaRaceType.COLLECT_BIG_WINS:
						// Counts a big, mega or ultra win, because any big-win tier counts.
						if(spinResult.bigWinType.Equals(BIG_WIN_TYPE.BIG_WIN) || spinResult.bigWinType.Equals(BIG_WIN_TYPE.MEGA_WIN) || spinResult.bigWinType.Equals(BIG_WIN_TYPE.ULTRA_WIN) )
							raceManager.score++;
						break;

					case ePandaRaceType.COLLECT_MEGA_WINS:
						// Counts a mega or ultra win. A plain big win does not count.
						if (spinResult.bigWinType.Equals(BIG_WIN_TYPE.MEGA_WIN) || spinResult.bigWinType.Equals(BIG_WIN_TYPE.ULTRA_WIN))
							raceManager.score++;
						break;

					case ePandaRaceType.COLLECT_ULTRA_WINS:
						if (spinResult.bigWinType.Equals(BIG_WIN_TYPE.ULTRA_WIN))
							raceManager.score += 1;
						break;

					case ePandaRaceType.COLLECT_WINNING_SPINS:
						if (spinWinCoins > 0)
							raceManager.score += 1;
						break;
				}
				
				raceManager.tryToReportOnAction();
			}			
		}

		bool is_raceAvailable()
		{
			// The machine must be listed in the race, the last spin's bet must have qualified, and
			// the race must be enabled.
			bool baseCondition = raceManager.raceMachines.Contains(_machineSettings.MACHINE_TAG);
			bool raceCondition = baseCondition && _raceBetAllowed && raceManager.isRaceEnabled;
			return raceCondition;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
			if (is_raceAvailable())
			{
				bool reportScore = false;

				// Net result of the gamble. For example, a bet of 100 that returns 300 gives 200,
				// and a lost bet of 100 that returns 0 gives -100.
				long winningValue = gambleWin - gambleBet;

				// A lost or even gamble adds its bet to the total bet. A profitable one adds only
				// its net gain to the total wins.
				if (winningValue <= 0)
				{
					raceManager.totalBetProperty += gambleBet;
				}
				else
				{
					raceManager.totalWinsProperty += winningValue;
				}

				// Uses the race type stored by the last onSpinEnded call. Race types other than
				// these two leave the score unchanged for gambles.
				switch(_pandaRace)
				{
					case ePandaRaceType.COLLECT_COINS:
						if (winningValue > 0)
						{
							raceManager.score = raceManager.score + winningValue;
							reportScore = true;
						}
						break;

					// The comparison uses the gross gambleWin, not the net. With a bet of 100 and
					// a return of 300, the score becomes 300 if it was lower.
					case ePandaRaceType.HIGHEST_WIN:
						if(winningValue > 0)
							if (gambleWin > raceManager.score)
							{
								raceManager.score = gambleWin;
								reportScore = true;
							}
						break;
				}
				
				// The manager is only asked to report when this gamble changed the score.
				if (reportScore)
					raceManager.tryToReportOnAction();
			}
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{

		}

		public bool canCompleteExperience()
		{
			return true;
		}

		public bool canCompleteExperienceInCascade()
		{
			return true;
		}

		public long getReward()
		{
			return 0;
		}

		public void SetOddsData(List<OddsData> oddsData)
		{

		}

		public void Reset()
		{

		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{

		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{

		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			// no-op
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
			// no-op
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
		{
			// no-op
		}

		public void OnAddBonusToSpinResult(ISpinResult spinresult)
		{
			// no-op
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
		}
	}
}
