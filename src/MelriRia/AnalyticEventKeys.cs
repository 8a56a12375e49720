using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class AnalyticEventKeys
	{
		public const string LEVEL_UP = "LEVEL_UP";
		public const string PLACEMENT_TYPE_GAME = "PLACEMENT_TYPE_GAME";
		public const string SCENE_COIN_STORE_ENTERED = "SCENE_COIN_STORE_ENTERED";
		public const string VIDEOPOKER_WW = "VIDEOPOKER_WW";
		public const string VP_DOUBLEUP_INPUNT_KEY = "VP_DOUBLEUP_INPUNT_KEY";
		public const string VP_DOUBLEUP_OUTPUNT_KEY = "VP_DOUBLEUP_OUTPUNT_KEY";
		public const string VP_DOUBLEUP_RESULT_EVENT = "VP_DOUBLEUP_RESULT_EVENT";
		public const string VP_ENTRY_POINT = "VP_ENTRY_POINT";
		public const string VP_GAME_CATEGORY = "VP_GAME_CATEGORY";
		public const string VP_GAME_SESSION_ID_KEY = "VP_GAME_SESSION_ID_KEY";
		public const string VP_POKER_RESULT = "VP_POKER_RESULT";
		public const string VP_POKER_RESULT_EVENT = "VP_POKER_RESULT_EVENT";
	}
}
