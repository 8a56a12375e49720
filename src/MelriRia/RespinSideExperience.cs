/*
 * Runs the respin feature by editing the result grid before wins are calculated. A spin with no
 * scatter, jackpot or bonus can start a sequence if a draw falls within the respin odds, and
 * weights pick its length. During the sequence reel 0 is filled with the special symbol and a few
 * other cells may become it. Each step tags the first symbol of every reel with
 * RespinSideExperienceSymbolData for the director and displayer, and hasFollowUpSpin asks for more
 * spins until the count reaches zero. After a scatter, triggers are held back for the number of
 * free spins awarded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public partial class RespinSideExperience : ISideExperience {
		private const int NUMBER_OF_REELS = 25;
		private const int REEL_HEIGHT = 1;
		private const int BET_PER_LINE = 1;
		private const int DEFAULT_BET_INDEX = 0;

		private RespinSideExperienceOdds _odds;
		private SpinResultsCalcualtor _spinResultsCalculator;
		/// <summary>
		/// Grid of the current result set, refreshed at the start of each
		/// ModifyResultSetBeforeCalculation; respin tags are added to its [i][0] entries.
		/// </summary>
		private ResultSymbolData[][] _modifiedSymbols;
		private bool _isRespinOn;
		private MachineSettings _machineSettings;

		private string _specialSymbolName;
		private bool _isFirstRun, _isLastRun;
		/// <summary>
		/// Follow-up spins left. It is set from the weighted draw on the trigger spin and
		/// decremented once on each later call, and the sequence ends at 0.
		/// </summary>
		private int _spinsRemaining;
		private SymbolsGenerator _symbolGenerator;
		private List<OddsData> _oddsData = new List<OddsData> ();
		private List<string> _normalSymboksNames = new List<string> ();
		private SymbolDimensions[] symbolDimensions;
		/// <summary>
		/// Number of coming non-respin calls on which no respin may start. It is set to the free
		/// spins of a scatter and extended by any further scatter.
		/// </summary>
		private int _lateJackpotsFramesToWaitForNextSpin = 0;
		/// <summary>
		/// Last count drawn by CalculateNumberOfSpinsFromWeights, copied into _spinsRemaining on
		/// the trigger spin.
		/// </summary>
		private int _nextRespinsNumber;

		public RespinSideExperience (MachineSettings machineSettings, SpinResultsCalcualtor resultCalculator, ISymbolsGenerator symbolGenerator) {
			_odds = new RespinSideExperienceOdds (machineSettings);
			_isRespinOn = false;
			_machineSettings = machineSettings;
			_specialSymbolName = machineSettings.data.sideExperiencesConfiguration.respinSymbolForLeftColumn;
			_spinResultsCalculator = resultCalculator;
			// The generator must be a SymbolsGenerator, or this cast throws InvalidCastException.
			_symbolGenerator = (SymbolsGenerator)symbolGenerator;

			// These regular symbol names are the pool that GetNormalSymbolByOdds draws
			// replacements from.
			symbolDimensions = machineSettings.HEIGHT_CONFIGURATION.regularSymbols;
			for (int i = 0; i < symbolDimensions.Length; i++) {
				_normalSymboksNames.Add (symbolDimensions [i].itemIdentifier);
			}
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) {
			return false;
		}

		public bool shouldRewardScatter (ResultSet resultSet) {
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {
		}

		public int GetAdditionalFreeSpins() {
			return 0;
		}

		public void onGambleEnd(long gambleWin, long gambleBet) {

		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false) {
			
		}

		public bool canCompleteExperienceInCascade () {
			return true;
		}

		public bool canCompleteExperience () {
			return true;
		}

		public long getReward () {
			return 0;
		}

		public void Reset() {

		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet) {

		}

		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) {

		}

		public void addSideExperienceInitialData(ResultSet resultSet) {

		}

		public void OnAddedFreeSpins(int freeSpins) {

		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult) {

		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult) {
		}

		public void onSpinEnded(ISpinResult spinResult) {
			
		}

		public ISideExperienceOdds getSideExperinceOddsParser() {
			return _odds;
		}

		/// <summary>
		/// Trace with a drawn count of 3. The trigger call tags isFirstRun with 3 and skips the
		/// decrement. The next calls decrement to 2 and then 1 and tag those counts, each first
		/// setting the result set's respin to the count before the decrement. The call that reaches
		/// 0 tags isLastRun and switches the feature off, which gives three follow-up spins.
		/// </summary>
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins) {
			_modifiedSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

			if (_isRespinOn) {
				// While a sequence runs, the symbols tied to a bonus, scatter or jackpot are
				// swapped for normal ones before reel 0 is overwritten.
				SetSpecialSymbolIfNeeded (resultSet);
			}

			// The count before the decrement is passed. The step where it is 1 is the last one, so
			// that step gets no respin flag here.
			if (_isRespinOn && this._spinsRemaining - 1 != 0){
				resultSet.setRespinForResultSet (this._spinsRemaining);
			}

			this._isFirstRun = false;
			this._isLastRun = false;

			var reelLength = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions () [0].Length;
			var numberOfReels = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions ().Length;

			if (!_isRespinOn){
				// This calculation uses a fixed bet and a 1,1,1 jackpot, and only its scatter,
				// jackpot, bonus and free-spin values are read.
				SpinResult spinResult = _spinResultsCalculator.calculate (resultSet, BET_PER_LINE, NUMBER_OF_REELS, new Jackpot (1, 1, 1), resultSet.SackWin);
				// While the hold-off counter is positive, this call only counts it down and
				// returns before any respin check or tagging.
				if (_lateJackpotsFramesToWaitForNextSpin > 0) {
					_lateJackpotsFramesToWaitForNextSpin--;
					if (spinResult.hasScatter) {
						_lateJackpotsFramesToWaitForNextSpin += spinResult.freeSpins;
					}
					return;
				} else if (hasRespinChance (spinResult)) {
					this._isFirstRun = true;
					this._isLastRun = false;

					SetNextSpinNumber (resultSet);
					this._spinsRemaining = this._nextRespinsNumber;

					for (int i = 0; i < numberOfReels; i++) {
						_modifiedSymbols [i] [0].AddSideExperienceData (new RespinSideExperienceSymbolData(_isFirstRun, _isLastRun, _spinsRemaining));
					}
				}
			}
			// This is also true on the trigger spin, so that spin already shows the filled column
			// but is not counted.
			if (_isRespinOn){
				if (!this._isFirstRun) {
					this._spinsRemaining--;
				}

				for (int i = 0; i < reelLength; ++i) {
					resultSet.actualSymbols [0] [i].itemIdentifier = this._specialSymbolName;
					resultSet.actualSymbols [0] [i].symbolIdentifier = FindSymbolTypeOfNameFromSymbolData (this._specialSymbolName);
				}
				// Random.Range(0, 4) is evaluated again at each loop test, so the loop stops at
				// the first draw that is not above i. Each pass picks a reel other than reel 0 and
				// a position in it, and converts that cell only if a draw falls within
				// defaultSpecialSymbolGeneration.
				for (int i = 0; i < UnityEngine.Random.Range (0, 4); ++i) {
					int reelIndex = UnityEngine.Random.Range (0, reelLength);
					int reelHeight = UnityEngine.Random.Range (1, numberOfReels);
					if (Random.Range (0f, 1f) <= _odds.defaultSpecialSymbolGeneration){
						resultSet.actualSymbols [reelHeight] [reelIndex].itemIdentifier = this._specialSymbolName;
						resultSet.actualSymbols [reelHeight] [reelIndex].symbolIdentifier = FindSymbolTypeOfNameFromSymbolData (this._specialSymbolName);
					}
				}
			}

			// On the final step the last-run tag carries count 0 and the feature switches off, so
			// hasFollowUpSpin returns false from then on.
			if (_isRespinOn && this._spinsRemaining == 0) {
				this._isLastRun = true;
				for (int i = 0; i < numberOfReels; i++) {
					_modifiedSymbols [i] [0].AddSideExperienceData (new RespinSideExperienceSymbolData (this._isFirstRun, this._isLastRun, this._spinsRemaining));
				}
				this._isRespinOn = false;
			}

			// Middle steps get a plain tag; the trigger spin was already tagged with isFirstRun
			// above.
			if (_isRespinOn && this._spinsRemaining != 0 && !this._isFirstRun) {
				for (int i = 0; i < numberOfReels; i++) {
					_modifiedSymbols [i] [0].AddSideExperienceData (new RespinSideExperienceSymbolData (this._isFirstRun, this._isLastRun, this._spinsRemaining));
				}
			}
		}

		public bool hasFollowUpSpin() {
			return this._isRespinOn;
		}

		/// <summary>
		/// A spin with a scatter, jackpot or bonus never starts a respin, and a scatter also starts
		/// the hold-off counter. Otherwise a draw in [0, 1] at or below respinOdds turns the
		/// feature on, so odds of 1 always trigger.
		/// </summary>
		private bool hasRespinChance (SpinResult spinResult) {
			if (spinResult.hasScatter || spinResult.hasJackpot || spinResult.hasBonus) {
				if (spinResult.hasScatter) {
					_lateJackpotsFramesToWaitForNextSpin = spinResult.freeSpins;
				}
				return false;
			}
			if (UnityEngine.Random.Range(0f, 1f) <= this._odds.respinOdds) {
				_isRespinOn = true;
				return _isRespinOn;
			}
			return false;
		}

		/// <summary>
		/// The drawn count is written to the result set right away, so the trigger spin already
		/// reports the respin.
		/// </summary>
		private void SetNextSpinNumber (ResultSet resultSet) {
			this._nextRespinsNumber = CalculateNumberOfSpinsFromWeights ();
			resultSet.setRespinForResultSet (this._nextRespinsNumber);
		}

		private void SetSpecialSymbolIfNeeded(ResultSet resultSet) {
			// Only the bonus, scatter and jackpot flags of this calculation are used; each flag
			// selects one symbol name to replace.
			SpinResult spinResult = _spinResultsCalculator.calculate (resultSet, BET_PER_LINE, NUMBER_OF_REELS, new Jackpot (1, 1, 1), resultSet.SackWin);
			if (spinResult.hasBonus) {
				FillFirstColumnExceptSpecialSymbols (resultSet, A.j.afs(57229));
			}
			if (spinResult.hasScatter) {
				FillFirstColumnExceptSpecialSymbols (resultSet, A.j.afs(52978));
			}
			if (spinResult.hasJackpot) {
				FillFirstColumnExceptSpecialSymbols (resultSet, A.j.afs(57105));
			}
		}

		/// <summary>
		/// Replaces every occurrence of the given symbol in the result set with a normal symbol.
		/// </summary>
		/// <param name="resultSet">Result set.</param>
		/// <param name="symbolToChange">Symbol that should be replaced.</param>
		private void FillFirstColumnExceptSpecialSymbols (ResultSet resultSet, string symbolToChange) {
			for (int i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++) {
				for (int j = 0; j < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions() [0].Length; j++) {
					if (resultSet.actualSymbols [i] [j].itemIdentifier.Equals (symbolToChange)) {
						if (_oddsData != null) {
							// The replacement is drawn from the odds of reel i, so the list given
							// to SetOddsData needs an entry for each reel. When that list is null,
							// the first regular symbol is used instead.
							SymbolOddsData symbolData = _symbolGenerator.GetNormalSymbolByOdds(_oddsData[i], _normalSymboksNames);
							resultSet.actualSymbols [i] [j].itemIdentifier = symbolData.itemIdentifier;
							resultSet.actualSymbols [i] [j].symbolIdentifier = (int)symbolData.symbolType;
						}
						else {
							resultSet.actualSymbols [i] [j].itemIdentifier = symbolDimensions[0].itemIdentifier;
							resultSet.actualSymbols [i] [j].symbolIdentifier = (int)symbolDimensions[0].symbolIdentifier;
						}
					}
				}
			}
		}

		public void SetOddsData(List<OddsData> oddsData) {
			_oddsData = oddsData;
		}

		/// <summary>
		/// Weights map to counts by position: entry k gives k+1 spins. With {5,3,2} the draw is
		/// 1..10, and 1–5 yields 1, 6–8 yields 2 and 9–10 yields 3. If no entry brings the draw to
		/// zero or below, 1 is returned.
		/// </summary>
		private int CalculateNumberOfSpinsFromWeights () {
			var totalWeight = 0;

			for (var i = 0; i < _odds.numberOfRespinsWeights.Length; i++) {
				totalWeight += _odds.numberOfRespinsWeights[i];
			}

			var randomWeight = UnityEngine.Random.Range(1, totalWeight + 1);

			for (var i = 0; i < _odds.numberOfRespinsWeights.Length; i++) {
				randomWeight -= _odds.numberOfRespinsWeights[i];
				if (randomWeight <= 0)
					return i + 1;
			}

			return 1;
		}
	}
}
