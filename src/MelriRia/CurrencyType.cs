using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum CurrencyType
	{
		COINS,
		PREMIUM_COINS,
		STANDARD,
		PREMIUM_CURRENCY
	}
}
