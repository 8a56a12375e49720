using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A machine's setting (in SideExperiencesConfiguration) for the consecutive-wins side feature:
	/// the wins needed, the symbols that change after their number of wins, and the special symbol
	/// of its wild path.
	/// </summary>
	[Serializable]
	public class ConsecutiveWinsSideExperienceConfiguration
	{
		public bool hasConsecutiveWinsSideExperience;
		public List<ConsecutiveWinsSymbols> symbolsList;
		public int target;
		public string wildPathSpecialSymbol;
	}
}
