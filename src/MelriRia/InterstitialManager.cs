using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class InterstitialManager
	{
		public enum InterstitialSource
		{
			MELRIRIA
		}

		public void reportInterstitialShown(Player player, string text, InterstitialSource interstitialSource) { throw new NotImplementedException(); }
		public static InterstitialManager sharedManager() { throw new NotImplementedException(); }
	}
}
