using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ScreenManager
	{
		public void pushScreen(Screen screen) { throw new NotImplementedException(); }
		public static ScreenManager sharedManager() { throw new NotImplementedException(); }
	}
}
