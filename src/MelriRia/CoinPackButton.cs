using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The button of one coin pack in the regular coin store (CoinStoreScreen): it keeps the pack's
	/// id and shows its coins, bonus, total and price.
	/// </summary>
	public class CoinPackButton : MonoBehaviour
	{
		public string coinPackID;

		public void setCoinPackID(string coinPackID)
		{
			this.coinPackID = coinPackID;
		}

		public void setDisplay(string coinsText, string bonusPercentText, string totalCoinsText, string priceText) { throw new NotImplementedException(); }
		public void setIsSelected(bool isSelected) { throw new NotImplementedException(); }
	}
}
