using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Constants
	{
		public const string LOADING_TEXT_GETTING_REWARD_VID = "LOADING_TEXT_GETTING_REWARD_VID";
		public const string OK = "OK";
		public const string RESOURCES_AUDIO_GAME_JACKPOT_SOUND = "RESOURCES_AUDIO_GAME_JACKPOT_SOUND";
		public const string RESOURCES_PREFAB_MORE_COINS = "RESOURCES_PREFAB_MORE_COINS";
		public const string WARNING_CONNECTION_PROBLEM = "WARNING_CONNECTION_PROBLEM";
		public const string WARNING_VIDEO_IS_NOT_LOADED = "WARNING_VIDEO_IS_NOT_LOADED";
	}
}
