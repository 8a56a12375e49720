using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A machine's setting (in SideExperiencesConfiguration) for the side feature that sometimes
	/// forces reels to a fixed state: its odds and cooldown in spins, the odds id it reports, the
	/// symbols it never overwrites and the symbols it puts on each reel.
	/// </summary>
	[Serializable]
	public class EnforceReelStateConfiguration
	{
		/// <summary>
		/// The symbols, one per row, that the feature puts on the reel at index.
		/// </summary>
		[Serializable]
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
