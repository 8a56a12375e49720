using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class InterstitialScreen : MonoBehaviour
	{
		public Action OnClose;
		public tk2dUIItem closeButton;

		public void loadInterstitial(Texture2D texture2D, InterstitialData interstitialData, Player player) { throw new NotImplementedException(); }
	}
}
