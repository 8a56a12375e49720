using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class EnforceReelStateConfiguration
	{
		public class EnforceReelStateReelConfiguration
		{
			public int index;
			public string[] symbols;
		}

		public string enforcedOddsID;
		public List<string> excludedSymbols;
		public float odds;
		public EnforceReelStateReelConfiguration[] reelsConfig;
		public int spinsCooldown;
	}
}
