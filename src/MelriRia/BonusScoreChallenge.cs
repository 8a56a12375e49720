/*
 * Completes when one bonus round's score reaches a target score, so progress is all or nothing.
 * Only the bonus-end hook acts; the other hooks are empty. The completion flag is kept in a
 * ChallengeProgressionData shared with the caller.
 */
namespace MelriRia
{
	public class BonusScoreChallenge : IChallenge
	{
		private ChallengeProgressionData _progressionData;

		private int _targetScore;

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
				int progress;
				// Progress is binary: 0 until complete, then 1; no partial score is kept.
				if (this._progressionData.isChallengeComplete)
				{
					progress = 1;
				}
				else
				{
					progress = 0;
				}
				return progress;
			}
		}

		public int accumulated
		{
			get
			{
				// The count is mapped onto the completion flag, so it reads only 0 or 1.
				return (!this._progressionData.isChallengeComplete) ? 0 : 1;
			}
			set
			{
				ChallengeProgressionData progressionData = this._progressionData;
				bool isChallengeComplete;
				// Only exactly 1 marks complete; any other value, such as 0 or 2, clears the flag.
				if (value == 1)
				{
					isChallengeComplete = true;
				}
				else
				{
					isChallengeComplete = false;
				}
				progressionData.isChallengeComplete = isChallengeComplete;
			}
		}

		public BonusScoreChallenge(int targetScore, ChallengeProgressionData data)
		{
			this._progressionData = data;
			this._targetScore = targetScore;
		}

		public void handleSpinResultOnBonusEnd(ISpinResult result)
		{
			if (!this._progressionData.isChallengeComplete)
			{
				if (result.hasBonus)
				{
					// Once set to true, the guard above keeps it true. Example: a score of 500
					// against a target of 400 completes; a score of 300 leaves it false.
					this._progressionData.isChallengeComplete = (result.bonusResult.bonusScore >= this._targetScore);
				}
			}
		}

		public void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
		}

		public void handleResultSet(ResultSet result)
		{
		}

		public void handleSpinResult(ISpinResult result)
		{
		}
	}
}
