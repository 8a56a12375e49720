using UnityEngine;
using System;

namespace MelriRia
{
	[Serializable]
	public class SymbolOddsPerReel
	{
		public OddsData.SYMBOLS symbol;

		//Index = reelNum, Value = symbol odds on this reel;
		public int[] odds = new int[6];

		public SymbolOddsPerReel(OddsData.SYMBOLS symbol)
		{
			this.symbol = symbol;
		}
	}
	
	[Serializable]
	public class CustomSymbolOddsPerReel
	{
		public OddsData.SYMBOLS symbol;

		public string itemName;

		//Index = reelNum, Value = symbol odds on this reel;
		public int[] odds = new int[6];
	}
}
