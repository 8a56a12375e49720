using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A machine's setting (in SideExperiencesConfiguration) for the side feature that gives extra
	/// free spins when the listed symbols land.
	/// </summary>
	[Serializable]
	public class AdditionalFreeSpinsFromSymbolConfiguration
	{
		public bool hasAdditionalFreeSpinsFromSymbol;
		public List<OddsData.SYMBOLS> symbolsList;
	}
}
