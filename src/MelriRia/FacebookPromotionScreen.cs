using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The promotion screen that rewards connecting to Facebook. PROMOTION_TYPE is the promotion
	/// type of FacebookPromotionData; onFacebookConnectDone gets the coins and premium coins won.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FacebookPromotionScreen : MonoBehaviour, IPromotionScreen
	{
		public const string PROMOTION_TYPE = "facebook";

		public Action<long, long> onFacebookConnectDone;

		public GameObject backgroundObject;
		public tk2dUIItem connectButton;
		public tk2dUIItem closeButton;
		public GameObject rewardTextObj;
		//Shown when the sign-in fails
		public GameObject failureMessage;

		private FacebookPromotionData promotion;
		private Player player;

		void Awake()
		{
			connectButton.OnClick += onConnectPress;
			closeButton.OnClick += Close;
		}

		/// <summary>
		/// Shows the promotion's image and reward; the close button only when the promotion allows it.
		/// </summary>
		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player)
		{
			promotion = (FacebookPromotionData)promotionData;
			this.player = player;
			SpriteRenderer spriteRenderer = backgroundObject.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			((ITextComponent)rewardTextObj.GetComponent(typeof(ITextComponent))).text = Tools.getNumericFormatString(promotion.coins);
			closeButton.gameObject.SetActive(promotion.showCloseButton);
		}

		/// <summary>
		/// The reward is given only once the player has signed in; a failed sign-in shows the
		/// failure message and keeps the screen open.
		/// </summary>
		private void onConnectPress()
		{
			if (promotion == null)
			{
				return;
			}
			failureMessage.SetActive(false);
			FacebookManager.instance.login(player, delegate {
				Close();
				if (onFacebookConnectDone != null)
				{
					onFacebookConnectDone(promotion.coins, promotion.Premiumcoins);
				}
			}, delegate {
				failureMessage.SetActive(true);
				closeButton.gameObject.SetActive(true);
			});
		}

		public void Close()
		{
			Screen screen = GetComponent<Screen>();
			if (!screen.isClosing)
			{
				screen.Close();
			}
		}
	}
}
