using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class SoundDefinitions
	{
		public const string BUY_COINS = "BUY_COINS";
	}
}
