using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class CoinPack
	{
		public const string DEFAULT_TAG = "DEFAULT_TAG";
	}
}
