namespace MelriRia
{
	/// <summary>
	/// Counts flying sack bonuses whose last pick won and matched the configured sack win type.
	/// </summary>
	public class FlyingSackChallenge : IChallenge
	{
		private ChallengeProgressionData m_challengeProgressData;
		private SackWinType m_winType;
		
		/// <param name="sackWinType">Challenge type to get a win.</param>
		/// <param name="numOfApperance">Total symbols to get to win the challenge.</param>
		/// <param name="data">Progress so far (persisted).</param>
		public FlyingSackChallenge(SackWinType sackWinType, int numOfApperance, ChallengeProgressionData data)
		{
			m_challengeProgressData = data;
			m_winType = sackWinType;
			// The target is written into the shared progress data, which overrides whatever target
			// was stored there.
			data.target = numOfApperance;
		}

		public void handleResultSet(ResultSet result)
		{
			// has no use for this challenge
		}
		
		public void handleSpinResultOnBonusEnd(ISpinResult result)
		{
			// has no use for this challenge
		}
		
		public void handleSpinResult(ISpinResult result)
		{
			// has no use for this challenge
		}
		
		public void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
			if (m_challengeProgressData.isChallengeComplete) return;
			if (result.sackWinType == m_winType && 0 < result.flyingSackWinAmount) // if this is flying sack bonus and last pick was a win for this challenge
			{
				m_challengeProgressData.accumulated++;
				// Completion is tested by equality, so an accumulated value already past the
				// target never marks the challenge complete.
				if (m_challengeProgressData.accumulated == m_challengeProgressData.target)
				{
					m_challengeProgressData.isChallengeComplete = true;
				}
				
				result.resultSet.AddSideExperienceResultData(new ChallengeResultData(m_challengeProgressData.isChallengeComplete, eChallengeType.FLYING_SACK_CHALLENGE));
								
			}
		}

		public bool IsChallengeComplete {get {return m_challengeProgressData.isChallengeComplete; }}
		public float ChallengeProgress {get { return (float)m_challengeProgressData.accumulated/(float)m_challengeProgressData.target; }}
		public int accumulated{get{return m_challengeProgressData.accumulated;} set{m_challengeProgressData.accumulated = value;}}
	}

}
