using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's debug menu; during a bonus round it offers a button that skips the bonus
	/// screen.
	/// </summary>
	public class DebugMenu : MonoBehaviour
	{
		public Screen bonusScreen;

		public void SkipBonusButtonState(bool isEnabled) { throw new NotImplementedException(); }
		public void hideMenuState(bool hide) { throw new NotImplementedException(); }
	}
}
