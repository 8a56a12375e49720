using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A coin store screen that CoinStoreManager opens (regular, combined, one-click or horizontal
	/// offers): it reports purchases and its closing, and where the purchased item sits.
	/// </summary>
	public interface ICoinStoreScreen
	{
		Vector3 PurchasedItemPosition { get; }
		CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }
		CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		CoinStoreType type { get; }

		GameObject getCoinstoreScreenObject();
	}
}
