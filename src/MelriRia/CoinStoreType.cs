using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum CoinStoreType
	{
		REGULAR_COIN_STORE,
		HORIZONTAL_OFFERS_COIN_STORE,
		ONE_CLICK_COIN_STORE,
		COMBINED_STORE
	}
}
