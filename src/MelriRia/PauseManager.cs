using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PauseManager
	{
		public void Pause(string text) { throw new NotImplementedException(); }
		public void UnPause(string text) { throw new NotImplementedException(); }
		public static PauseManager sharedManager() { throw new NotImplementedException(); }
	}
}
