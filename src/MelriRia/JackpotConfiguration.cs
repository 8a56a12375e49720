/*
 * Serializable jackpot flags and timing values for one machine, stored inside the machine's
 * settings data.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	[Serializable]
	public class JackpotConfiguration
	{
		public bool hasJackpot = false;
		public bool hasProgressiveJackpots = false;
		
		public int initialJackpot = 0;
		
		public bool shouldPeekJackpot = true;
		
		/// <summary>
		/// Hidden from the inspector but, being public, still serialized.
		/// </summary>
		[HideInInspector]
		public float jackpotPeekIntervalSeconds;
		[HideInInspector]
		public float jackpotRiseIntervalSeconds;
		[HideInInspector]
		public int jackpotRisePerTick;
	}
}
