/*
 * Carries the outcome of one challenge update and tags it as challenge data for the
 * side-experience pipeline. The longer constructor also records the symbol to collect and how many
 * were needed and collected. The shorter constructor, the one the challenge classes here call,
 * leaves those fields at their defaults. The symbol getters then return the enum's zero value and
 * 0.
 */
namespace MelriRia
{
	public class ChallengeResultData : ISideExperienceResultData
	{
		private OddsData.SYMBOLS m_symbolToCollect; // for symbol collection type
		private int m_numOfSymbolToCollect;  
		private int m_numOfColloectedSymbol; 
		private bool m_isChallengeCompleted;    

		public ChallengeResultData(OddsData.SYMBOLS symbolToCollect, int numOfAppearances, int currentNumOfAppearances, bool isChallengeComplete, eChallengeType challengeType)
		{
			m_symbolToCollect = symbolToCollect;
         	m_numOfSymbolToCollect = numOfAppearances;
        	m_numOfColloectedSymbol = currentNumOfAppearances;
        	m_isChallengeCompleted = isChallengeComplete;
			this.challengeType = challengeType;
		}

		public ChallengeResultData(bool isChallengeComplete, eChallengeType challengeType)
		{
			this.challengeType = challengeType;
			m_isChallengeCompleted = isChallengeComplete;
		}
		
		public eChallengeType challengeType {get;private set;}

		public SideExperienceDataType type{ get { return SideExperienceDataType.CHALLENGE_EXPERIENCE; } }

		public bool IsChallengeComplete {get {return m_isChallengeCompleted; }}
		public OddsData.SYMBOLS symbolToCollect { get { return m_symbolToCollect; } }
		public int numberOfSymbolsCollected { get { return m_numOfColloectedSymbol; } }
		public int numberOfSymbolsToCollect{ get { return m_numOfSymbolToCollect ; } }
	}
}
