using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class CoinStore
	{
		public const string MONEY_SYMBOL = "MONEY_SYMBOL";
	}
}
