using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class PandaAnalyticsConstants
	{
		public const string EVENT_OPEN_STORE = "EVENT_OPEN_STORE";
		public const string PANDA_STORE_OPEN_LOBBY_BUTTON = "PANDA_STORE_OPEN_LOBBY_BUTTON";
		public const string PANDA_STORE_OPEN_MENU_BAR_BUTTON = "PANDA_STORE_OPEN_MENU_BAR_BUTTON";
		public const string VALUE2 = "VALUE2";
	}
}
