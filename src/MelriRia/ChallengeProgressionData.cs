/*
 * Mutable, serializable progress record shared by a manager and its challenge.
 */
using System;

namespace MelriRia
{
	[Serializable]
	public class ChallengeProgressionData
	{
		public bool isChallengeComplete;

		public OddsData.SYMBOLS symbolToCollect;
		
		public int target;
		
		public int accumulated;

		public ChallengeProgressionData()
		{
		}
	}
}
