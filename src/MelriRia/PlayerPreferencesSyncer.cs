using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class PlayerPreferencesSyncer
	{
		public static void loadPlayerPrefsFromDB(Player player, Action callback, Action callback2) { throw new NotImplementedException(); }
		public static void savePlayerPrefsToDB(Player player) { throw new NotImplementedException(); }
	}
}
