/// <summary>
/// Represents a challenge that must be collected X Apearance of Symbol Y to complete
/// </summary>
namespace MelriRia
{
	/// <summary>
	/// Every matching symbol in a spin adds one, so a single spin can overshoot the target.
	/// </summary>
	public class SymbolCollectionChallenge : IChallenge
	{
		private ChallengeProgressionData m_challengeProgressData;

		/// <param name="symbolToCollect">Symbol to collect.</param>
		/// <param name="numOfAppearances">Total symbols to collect to get to the reward.</param>
		/// <param name="data">Progress so far (persisted).</param>
		public SymbolCollectionChallenge(OddsData.SYMBOLS symbolToCollect, int numOfAppearances, ChallengeProgressionData data)
		{
			m_challengeProgressData = data;
			data.symbolToCollect = symbolToCollect;
			data.target = numOfAppearances;
		}

		public  void handleSpinResult(ISpinResult result)
		{
			// has no use for this challenge
		}

		public  void handleSpinResultOnBonusEnd(ISpinResult result)
		{
			// has no use for this challenge
		}

		public  void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
			// has no use for this challenge
		}
		
		public bool IsChallengeComplete {get {return m_challengeProgressData.isChallengeComplete; }}
		public float ChallengeProgress {get { return (float)m_challengeProgressData.accumulated/(float)m_challengeProgressData.target; }}

		public void handleResultSet(ResultSet result)
		{
			bool isSymbolCollectionOccured = false;
			
			if (m_challengeProgressData.isChallengeComplete) return;

			ResultSymbolData[][] symbols = result.actualSymbols;
			for (int i = 0; i < symbols.Length; i++)
			{
				// Each row's width is taken from the first row, so all rows are assumed to have
				// the same length.
				for (int j = 0; j < symbols[0].Length; j++)
				{
					if (symbols[i][j].symbolIdentifier == (int) m_challengeProgressData.symbolToCollect) // symbol result is instance of symbol to collect
					{
						symbols[i][j].AddSideExperienceData(new SymbolCollectionChallengeSymbolData());
						m_challengeProgressData.accumulated++;
						isSymbolCollectionOccured = true;
					}
				}
			}
			
			if (isSymbolCollectionOccured)
			{
				// Here the test is >= rather than equality, because several symbols in one spin
				// can pass the target.
				m_challengeProgressData.isChallengeComplete = m_challengeProgressData.accumulated >= m_challengeProgressData.target;
				result.AddSideExperienceResultData(new ChallengeResultData(m_challengeProgressData.isChallengeComplete, eChallengeType.SYMBOL_COLLECTION_CHALLENGE));				
			}
		}
		public int accumulated{get{return m_challengeProgressData.accumulated;} set{m_challengeProgressData.accumulated = value;}}
	}
}
