using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class BigWinData
	{
		public const string BIG_WIN_SCREEN_SCENE_PACK = "BIG_WIN_SCREEN_SCENE_PACK";
		public const string MEGA_WIN_SCREEN_SCENE_PACK = "MEGA_WIN_SCREEN_SCENE_PACK";
		public const string ULTRA_WIN_SCREEN_SCENE_PACK = "ULTRA_WIN_SCREEN_SCENE_PACK";
	}
}
