using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// One entry of a machine's featureReels (in SideExperiencesConfiguration): the constant-reel
	/// tag used when free spins of this number are won, and the symbols that turn wild on the
	/// first free spin.
	/// </summary>
	[Serializable]
	public class FeatureReels
	{
		public string fetuareReelsTag;
		public int freeSpins;
		public List<string> symbolsToWild;
	}
}
