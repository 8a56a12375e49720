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

		public GameObject coinsTextObj;
		public GameObject bonusPercentTextObj;
		public GameObject totalCoinsTextObj;
		public GameObject priceTextObj;

		//Shown while this pack is the one the buy button buys
		public GameObject selectedIndication;

		public void setCoinPackID(string coinPackID)
		{
			this.coinPackID = coinPackID;
		}

		public void setDisplay(string coinsText, string bonusPercentText, string totalCoinsText, string priceText)
		{
			setText(coinsTextObj, coinsText);
			setText(bonusPercentTextObj, bonusPercentText);
			setText(totalCoinsTextObj, totalCoinsText);
			setText(priceTextObj, priceText);
		}

		public void setIsSelected(bool isSelected)
		{
			selectedIndication.SetActive(isSelected);
		}

		private static void setText(GameObject textObj, string text)
		{
			((ITextComponent)textObj.GetComponent(typeof(ITextComponent))).text = text;
		}
	}
}
