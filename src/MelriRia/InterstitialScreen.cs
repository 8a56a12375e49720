using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a network interstitial's image to the player, with a close button.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class InterstitialScreen : MonoBehaviour
	{
		public Action OnClose;
		public tk2dUIItem closeButton;
		public SpriteRenderer image;

		void Awake()
		{
			closeButton.OnClick += onClosePress;
		}

		public void loadInterstitial(Texture2D texture, InterstitialData ad, Player player)
		{
			image.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}

		private void onClosePress()
		{
			GetComponent<Screen>().Close();
			if (OnClose != null)
			{
				OnClose();
			}
		}
	}
}
