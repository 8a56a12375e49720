using System;

namespace MelriRia
{
	/// <summary>
	/// Chooses the expanded-wilds experience's wins at each point of the win display
	/// (SpinDirector).
	/// </summary>
	public class WildExpandedSideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { throw new NotImplementedException(); }
		public IWin getExperienceWinAfterLines(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) { throw new NotImplementedException(); }
	}
}
