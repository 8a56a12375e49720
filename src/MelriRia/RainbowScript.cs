using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One rainbow of the Lucky Rainbows bonus (LuckyRainbowsController): it raises RainbowSelected
	/// (with RainbowSelectedEventArgs) when picked, and CoinGenerated and CoinCollected for the
	/// coins it drops while generation is on.
	/// </summary>
	public class RainbowScript : MonoBehaviour
	{
		public EventHandler CoinCollected;
		public EventHandler CoinGenerated;
		public EventHandler RainbowSelected;

		public void SetCoinsGeneration(bool isEnabled) { throw new NotImplementedException(); }
	}
}
