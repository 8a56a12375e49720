/*
 * Counts genie side experiences toward a challenge target. It writes into a shared progression
 * object and stamps that object with the target when constructed. Only handleResultSet does any
 * work: the first genie entry in a result set adds one, marks completion when the count equals the
 * target, and appends a challenge result to the same set.
 */
namespace MelriRia
{
	public class GenieChallenge : IChallenge
	{
		private ChallengeProgressionData m_challengeProgressData;

		public GenieChallenge(int numOfAppearances, ChallengeProgressionData data)
		{
			m_challengeProgressData = data;
			data.target = numOfAppearances;
		}

		public void handleSpinResult(ISpinResult result)
		{
			// has no use for this challenge
		}
		
		public void handleSpinResultOnBonusEnd(ISpinResult result)
		{
			// has no use for this challenge
		}
		
		public void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
			// has no use for this challenge
		}

		public bool IsChallengeComplete {get {return m_challengeProgressData.isChallengeComplete; }}
		/// <summary>
		/// The fraction of the target reached; 3 of 12 gives 0.25.
		/// </summary>
		public float ChallengeProgress {get { return (float)m_challengeProgressData.accumulated/(float)m_challengeProgressData.target; }}

		public void handleResultSet(ResultSet result)
		{
			// Once the challenge is complete, no further progress is counted or reported.
			if (m_challengeProgressData.isChallengeComplete) return;
			
			foreach (ISideExperienceResultData sideExperienceResultData in result.GetSideExperiencesResultData())
			{
				if (sideExperienceResultData.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
				{
					m_challengeProgressData.accumulated++;
					// Completion requires an exact match: with a target of 5, the fifth counted
					// genie completes the challenge.
					if (m_challengeProgressData.accumulated == m_challengeProgressData.target)
					{
						m_challengeProgressData.isChallengeComplete = true;
					}
					result.AddSideExperienceResultData(new ChallengeResultData(m_challengeProgressData.isChallengeComplete, eChallengeType.GENIE_CHALLENGE));
					// Because of the break, a set with several genie entries still counts only
					// once.
					break;
				}
			} 
		}
		public int accumulated{get{return m_challengeProgressData.accumulated;} set{m_challengeProgressData.accumulated = value;}}
	}
}
