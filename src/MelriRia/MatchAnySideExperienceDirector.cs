using System;

namespace MelriRia
{
	/// <summary>
	/// Turns the match-any side experience's results into the wins that SpinDirector displays.
	/// </summary>
	public class MatchAnySideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { throw new NotImplementedException(); }
		public IWin getExperienceWinAfterLines(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) { throw new NotImplementedException(); }
	}
}
