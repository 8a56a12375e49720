using System;

namespace MelriRia
{
	/// <summary>
	/// Default settings of the symbol side-bar experience: the goal that fills the bar and the
	/// total-bet modifier that sizes the reward it adds (SymbolSideBarSideExperienceOdds).
	/// </summary>
	[Serializable]
	public class SymbolSideBarConfiguration
	{
		public int goal;
		public float totalBetModifier;
	}
}
