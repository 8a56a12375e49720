/*
 * Runs one challenge as a side experience on a machine. The constructor loads saved progress,
 * builds the challenge object that matches the type, and hands it the same
 * ChallengeProgressionData, so the challenge's updates reach the manager's guards. Each game hook
 * (calculation, cascade, bonus end, flying-sack end, spin end) forwards to the challenge only
 * while that shared data is incomplete, caches completion and progress, then saves. getReward pays
 * only while the cached flag is set, and Reset clears it. The static onSpinEnded credits a reward
 * that first appears during spin end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ChallengeManager : ISideExperience
	{
		#region SAVE
		/// <summary>
		/// The save key joins the machine tag and the enum name, so tag "m1" with a big-win
		/// challenge gives "m1BIG_WIN_CHALLENGE": one slot per machine and type.
		/// </summary>
		private static string SUFFIX(string machineTag, eChallengeType challengeType)
		{
			return machineTag + challengeType.ToString();
		}
		#endregion
		/// <summary>
		/// Kept apart from the shared flag: Reset clears this one while the shared data stays
		/// complete, so getReward returns 0 afterwards.
		/// </summary>
		private bool _challengeCompleted;
		
		// reward coins to user.
		private long _challengeReward;

		private float _challengeProgress;

		private string _machineTag;

		private eChallengeType _challengeType;
		
		private eChallengeRewardType _challengeRewardType;

		/// <summary>
		/// Shared with the challenge object; every hook guard reads its completion flag.
		/// </summary>
		private ChallengeProgressionData _challengeData;

		private IChallenge _challenge;

		private ChallengeSavedStateController _savedStateController;

		private string _challengeId;

		public bool IsChallengeComplete
		{
			get
			{
				return this._challengeCompleted;
			}
		}
		
		public long ChallengeReward
		{
			get
			{
				return this._challengeReward;
			}
		}
		
		
		/// <summary>
		/// Initialize the expeirence with the data from its constructor
		/// </summary>
		/// <param name="challengeData">Data passed from the server that defines the challenge experience</param>
		/// <param name="machineTag">Which machine the experience is ocurring on</param>
		public ChallengeManager(ChallengeConstructorData challengeData, string machineTag)
		{
			// Saving goes through this controller, keyed by challenge id, while
			// loadChallengeProgressionData reads the machine-tag-and-type key.
			this._savedStateController = new ChallengeSavedStateController(null);
			this._machineTag = machineTag;
			this._challengeId = challengeData.id;
			this._challengeReward = challengeData.ChallengeReward;
			this._challengeType = challengeData.ChallengeType;
			this._challengeRewardType = challengeData.ChallengeRewardType;
			this._challengeData = ChallengeManager.loadChallengeProgressionData(challengeData, machineTag);
			// The type must be one of the eight listed; any other leaves _challenge null and the
			// assignment below throws. The three big-win types share one class and differ by tier;
			// sack and diamond differ by sack size.
			switch (challengeData.ChallengeType)
			{
			case eChallengeType.BIG_WIN_CHALLENGE:
				this._challenge = new BigWinChallenge(challengeData.Target, BIG_WIN_TYPE.BIG_WIN, this._challengeData);
				break;
			case eChallengeType.MEGA_WIN_CHALLENGE:
				this._challenge = new BigWinChallenge(challengeData.Target, BIG_WIN_TYPE.MEGA_WIN, this._challengeData);
				break;
			case eChallengeType.ULTRA_WIN_CHALLENGE:
				this._challenge = new BigWinChallenge(challengeData.Target, BIG_WIN_TYPE.ULTRA_WIN, this._challengeData);
				break;
			case eChallengeType.BONUS_SCORE_CHALLENGE:
				this._challenge = new BonusScoreChallenge(challengeData.Target, this._challengeData);
				break;
			case eChallengeType.GENIE_CHALLENGE:
				this._challenge = new GenieChallenge(challengeData.Target, this._challengeData);
				break;
			case eChallengeType.FLYING_SACK_CHALLENGE:
				this._challenge = new FlyingSackChallenge(SackWinType.SMALL, challengeData.Target, this._challengeData);
				break;
			case eChallengeType.FLYING_DIAMOND_CHALLENGE:
				this._challenge = new FlyingSackChallenge(SackWinType.BIG, challengeData.Target, this._challengeData);
				break;
			case eChallengeType.SYMBOL_COLLECTION_CHALLENGE:
				this._challenge = new SymbolCollectionChallenge(challengeData.SymbolToCollect, challengeData.Target, this._challengeData);
				break;
			}
			// This writes into the shared data, so the constructor data's count replaces any saved
			// count. For a bonus-score challenge, 1 marks it complete and any other value clears
			// it.
			this._challenge.accumulated = challengeData.accumulated;
		}
		
		/// <summary>
		/// Given a ChallengeData Constructor, Load progress through Player preference
		/// </summary>
		/// <param name="challengeData">Data passed from the server that defines the challenge experience</param>
		/// <param name="machineTag">Which machine the experience is ocurring on</param>
		public static ChallengeProgressionData loadChallengeProgressionData(ChallengeConstructorData challengeData, string machineTag)
		{
			// Defaults come from the constructor data; saved JSON, when its key exists, replaces
			// them field by field.
			ChallengeProgressionData challengeProgressionData = new ChallengeProgressionData();
			challengeProgressionData.isChallengeComplete = false;
			challengeProgressionData.symbolToCollect = challengeData.SymbolToCollect;
			challengeProgressionData.target = challengeData.Target;
			challengeProgressionData.accumulated = challengeData.Accumulated;
			
			if (PlayerPreferencesWriter.HasKey(SUFFIX(machineTag, challengeData.ChallengeType)))
			{
				// Parsing JSON as data and passing to challengeProgressData
				JSONObject json = new JSONObject(PlayerPreferencesWriter.GetString(SUFFIX(machineTag, challengeData.ChallengeType)), false);
				if (json != null && !json.IsNull)
				{
					LogManager.sharedManager.Log("JSON Readout " + json.ToString());
					// A failed parse writes false or 0 over the default rather than keeping it;
					// for example, a saved accumulated of "abc" gives 0.
					bool.TryParse(json.GetField("isChallengeComplete").str, out challengeProgressionData.isChallengeComplete);
					int symbol;
					int.TryParse(json.GetField(ChallengeConstructorData.SYMBOL_TO_COLLECT).str, out symbol);
					challengeProgressionData.symbolToCollect = (OddsData.SYMBOLS)symbol;
					int.TryParse(json.GetField(ChallengeConstructorData.TARGET).str, out challengeProgressionData.target);
					int.TryParse(json.GetField(ChallengeConstructorData.ACCUMULATED).str, out challengeProgressionData.accumulated);
				}
			}
			return challengeProgressionData;
		}
		
		/// <summary>
		/// Save the current challenge state
		/// </summary>
		public void saveProgression()
		{
			// Only id, completion and count are saved; target and symbol are not.
			this._savedStateController.SaveChallengeState(this._challengeId, this._challenge.IsChallengeComplete, this._challenge.accumulated);
		}
		
		public bool canCompleteExperience()
		{
			return true;
		}
		
		public bool canCompleteExperienceInCascade()
		{
			return true;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}
		
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public void handleResultSet(ResultSet result)
		{
			// Check if Challenge is already complete, then verify
			if (!this._challengeData.isChallengeComplete)
			{
				// Once any hook completes the challenge through the shared data, all hooks stop
				// forwarding and saving.
				this._challenge.handleResultSet(result);
				this._challengeCompleted = this._challenge.IsChallengeComplete;
				this._challengeProgress = this._challenge.ChallengeProgress;
				this.saveProgression();
			}
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
			// Calculation and cascade both go through handleResultSet, so a cascading spin can
			// forward several times.
			this.handleResultSet(resultSet);
		}
		
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
			this.handleResultSet(resultSet);
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
		}
		
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}

		public void Reset()
		{
			// Clears only the cached flag; the shared data stays complete, so no hook can set it
			// again.
			this._challengeCompleted = false;
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}
		
		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public long getReward()
		{
			long result;
			// Reward is paid only while the cached flag is set, for example 5000 when complete and
			// 0 after Reset.
			if (this._challengeCompleted)
			{
				result = this._challengeReward;
			}
			else
			{
				result = 0L;
			}
			return result;
		}


		public void OnAddedFreeSpins(int freeSpins)
		{
		}
		
		public void OnAddBonusToSpinResult(ISpinResult spinResult)
		{
			if (!this._challengeData.isChallengeComplete)
			{
				this._challenge.handleSpinResultOnBonusEnd(spinResult);
				this._challengeCompleted = this._challenge.IsChallengeComplete;
				this._challengeProgress = this._challenge.ChallengeProgress;
				this.saveProgression();
			}
		}
		
		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
		{
			if (!this._challengeData.isChallengeComplete)
			{
				this._challenge.handleSpinResultOnFlyingSackEnd(spinResult);
				this._challengeCompleted = this._challenge.IsChallengeComplete;
				this._challengeProgress = this._challenge.ChallengeProgress;
				// Save the progression
				this.saveProgression();
			}
		}
		
		public void onSpinEnded(ISpinResult spinResult)
		{
			if (!this._challengeData.isChallengeComplete)
			{
				this._challenge.handleSpinResult(spinResult);
				this._challengeCompleted = this._challenge.IsChallengeComplete;
				this._challengeProgress = this._challenge.ChallengeProgress;
				// Save the progress
				this.saveProgression();
			}
		}
		
		/// <summary>
		/// Ends the spin for a side experience, as the spin services do for each. A challenge that
		/// completes only now (a big-win challenge) is paid here, into the result and the player's
		/// balance, as the spin services pay one that completes in the calculation, once.
		/// </summary>
		public static void onSpinEnded(ISideExperience sideExperience, ISpinResult spinResult, IPlayer player)
		{
			// Other side experiences just get their own spin-end call.
			ChallengeManager challenge = sideExperience as ChallengeManager;
			if (challenge == null)
			{
				sideExperience.onSpinEnded(spinResult);
				return;
			}
			// The difference isolates a reward that appears during this spin end. Example:
			// incomplete before (0), completed now (5000) gives 5000, which is added to the result
			// and the balance; Reset then zeroes getReward so it is not paid again. If already
			// complete before, 5000 minus 5000 gives 0 and nothing is paid here.
			long rewardBefore = challenge.getReward();
			challenge.onSpinEnded(spinResult);
			long reward = challenge.getReward() - rewardBefore;
			if (reward > 0)
			{
				spinResult.winAmount += reward;
				spinResult.sideExperincesWins += reward;
				player.addBalance(reward);
				challenge.Reset();
			}
		}

		public void handleSpinResult(ISpinResult result)
		{
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
		}
	}
}
