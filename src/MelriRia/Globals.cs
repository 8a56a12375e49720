using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Globals
	{
		public const string PLAYER_PREFS_ENTRY_FORMAT_TAG = "PLAYER_PREFS_ENTRY_FORMAT_TAG";
	}
}
