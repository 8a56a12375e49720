using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PremiumCoinConfigurations
	{
		public int ConvertPremiumCoinsToRegularCoins(int number) { throw new NotImplementedException(); }
		public long ConvertRegularCoinsToPremiumCoins(int number) { throw new NotImplementedException(); }
	}
}
