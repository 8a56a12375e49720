using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's setting (in SideExperiencesConfiguration) for expanding wilds, and whether they
	/// expand only during free spins.
	/// </summary>
	[Serializable]
	public class ExpandedWildsConfiguration
	{
		public bool hasExpandedWilds;
		public bool isExpandedWildsOnlyDuringFreeSpins;
	}
}
