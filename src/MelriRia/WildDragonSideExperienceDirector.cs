using System;

namespace MelriRia
{
	/// <summary>
	/// Chooses the Wild Dragon experience's wins at each point of the win display (SpinDirector).
	/// </summary>
	public class WildDragonSideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { throw new NotImplementedException(); }
		public IWin getExperienceWinAfterLines(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) { throw new NotImplementedException(); }
	}
}
