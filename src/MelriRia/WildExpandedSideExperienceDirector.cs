using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildExpandedSideExperienceDirector : ISideExperienceDirector
	{

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { throw new NotImplementedException(); }
		public IWin getExperienceWinAfterLines(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) { throw new NotImplementedException(); }
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) { throw new NotImplementedException(); }
	}
}
