using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class ParameterValues
	{
		public const string BONUS_COLLECT_EVENT = "BONUS_COLLECT_EVENT";
		public const string BONUS_COLLECT_PARAM = "BONUS_COLLECT_PARAM";
		public const string COIN_STORE_BONUS_COLLECT_EVENT = "COIN_STORE_BONUS_COLLECT_EVENT";
		public const string LOCALE_PARAM = "LOCALE_PARAM";
		public const string SESSION_START_EVENT = "SESSION_START_EVENT";
		public const string USER_ENGAGEMENT_ON_LAUNCH_EVENT = "USER_ENGAGEMENT_ON_LAUNCH_EVENT";
	}
}
