/*
 * Packages a challenge's per-symbol data and its result data as a win, so it can be handled
 * alongside other wins. It reports itself as a side-experience challenge win with an amount of 0.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ChallengeWin : ISideExperienceWin ,IWin
	{
		public ChallengeWin(List<IChallengeSymbolData> symbolsData, ChallengeResultData challengeResultData)
		{
			m_symbolsData = symbolsData;
            m_challengeResultData = challengeResultData;
		}

		/// <summary>
		/// Gets the symbols part of this challenge
		/// </summary>
		public List<IChallengeSymbolData> GetSymbolsChallengeData()
		{
			return m_symbolsData;
		}

		public ChallengeResultData GetChallengeResultData()
		{
			return m_challengeResultData;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return 0;
		}

		private List<IChallengeSymbolData> m_symbolsData;

		private ChallengeResultData m_challengeResultData;

		/// <summary>
		/// The constructor does not set this property, so it stays null until a caller assigns it.
		/// </summary>
		public List<ISideExperienceResultData> SideExperienceResultData{get; set;}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.CHALLENGE_WIN;
		}
	}
}
