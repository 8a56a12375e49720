/*
 * Counts spins whose big-win tier matches one chosen tier, and marks the challenge complete when
 * that count reaches the target. The count and the completion flag live in a
 * ChallengeProgressionData that the caller also holds, so the caller sees each change. Only
 * per-spin results move the count; the bonus, flying-sack and result-set hooks do nothing.
 */
namespace MelriRia
{
	public class BigWinChallenge : IChallenge
	{
		private ChallengeProgressionData _progressionData;

		private BIG_WIN_TYPE _bigWinTypeLookingFor;

		public bool IsChallengeComplete
		{
			get
			{
				return this._progressionData.isChallengeComplete;
			}
		}

		public float ChallengeProgress
		{
			get
			{
				// Fraction done as a float, for example 3 matching spins of a target of 5 gives
				// 0.6.
				return (float)this._progressionData.accumulated / (float)this._progressionData.target;
			}
		}

		public int accumulated
		{
			get
			{
				return this._progressionData.accumulated;
			}
			set
			{
				this._progressionData.accumulated = value;
			}
		}

		public BigWinChallenge(int numOfAppearances, BIG_WIN_TYPE bigWinType, ChallengeProgressionData data)
		{
			this._progressionData = data;
			// The constructor writes the target into the shared data, replacing any target that
			// was loaded into it.
			data.target = numOfAppearances;
			this._bigWinTypeLookingFor = bigWinType;
		}

		public void handleSpinResultOnBonusEnd(ISpinResult result)
		{
		}

		public void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
		}

		public void handleResultSet(ResultSet result)
		{
		}

		public void handleSpinResult(ISpinResult result)
		{
			// A spin whose result set already holds a challenge result is not counted, so one
			// result set gets at most one challenge entry from here.
			foreach (ISideExperienceResultData sideExperienceResultData in result.resultSet.GetSideExperiencesResultData())
			{
				if (sideExperienceResultData.type == SideExperienceDataType.CHALLENGE_EXPERIENCE)
				{
					return;
				}
			}
			if (!this._progressionData.isChallengeComplete)
			{
				if (result.bigWinType == this._bigWinTypeLookingFor)
				{
					this._progressionData.accumulated++;
					// Equality, not greater-than, marks completion; the guard above stops counting
					// once it is set, so the count cannot pass the target through this path.
					if (this._progressionData.accumulated == this._progressionData.target)
					{
						this._progressionData.isChallengeComplete = true;
					}
					// Each matching spin adds a result entry carrying the current completion flag;
					// the director turns this entry into a displayed win.
					result.resultSet.AddSideExperienceResultData(new ChallengeResultData(this._progressionData.isChallengeComplete, eChallengeType.BIG_WIN_CHALLENGE));
				}
			}
		}
	}
}
