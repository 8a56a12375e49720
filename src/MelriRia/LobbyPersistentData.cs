using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LobbyPersistentData
	{
		public static LobbyPersistentData instance;

		public bool IsStageOpen(string text) { throw new NotImplementedException(); }
		public void SetStageUnlocked(string text) { throw new NotImplementedException(); }
	}
}
