using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class RainbowScript : MonoBehaviour
	{
		public EventHandler CoinCollected;
		public EventHandler CoinGenerated;
		public EventHandler RainbowSelected;

		public void SetCoinsGeneration(bool flag) { throw new NotImplementedException(); }
	}
}
