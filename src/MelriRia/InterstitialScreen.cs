using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a network interstitial's image to the player, with a close button.
	/// </summary>
	public class InterstitialScreen : MonoBehaviour
	{
		public Action OnClose;
		public tk2dUIItem closeButton;

		public void loadInterstitial(Texture2D texture, InterstitialData ad, Player player) { throw new NotImplementedException(); }
	}
}
