using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ICoinStoreScreen
	{
		Vector3 PurchasedItemPosition { get; }
		CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }
		CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		CoinStoreType type { get; }

		GameObject getCoinstoreScreenObject();
	}
}
