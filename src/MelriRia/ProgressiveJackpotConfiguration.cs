/*
 * Serializable progressive-jackpot settings: an on/off switch, the rise interval, and each
 * jackpot's parameters.
 */
using System;

namespace MelriRia
{
	[Serializable]
	public class ProgressiveJackpotConfiguration
	{
		public bool hasProgressiveJackpot;
		public float jackpotRiseIntervalSeconds;
		/// <summary>
		/// Starts as an empty array rather than null.
		/// </summary>
		public ProgressiveJackpotParams[] progressiveJackpots = new ProgressiveJackpotParams[0];
	}
}
