using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Strings
	{
		public const string MODE_GAMBLE = "MODE_GAMBLE";
		public const string MODE_SPIN = "MODE_SPIN";
		public const string ODDS_ID = "ODDS_ID";
	}
}
