using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class DebugMenu : MonoBehaviour
	{
		public Screen bonusScreen;

		public void SkipBonusButtonState(bool flag) { throw new NotImplementedException(); }
		public void hideMenuState(bool flag) { throw new NotImplementedException(); }
	}
}
