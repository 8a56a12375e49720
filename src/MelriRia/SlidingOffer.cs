using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The sliding coin-pack offer shown inside a machine (Machine); it is disabled while a spin
	/// runs, and onPurchase gets the bought pack, the receipt and the sale id.
	/// </summary>
	public class SlidingOffer : MonoBehaviour
	{
		private const float SLIDE_DURATION = 0.5f;

		public Action<CoinPackData, string, string> onPurchase;

		public GameObject backgroundObject;
		public tk2dUIItem buyButton;
		public tk2dUIItem closeButton;
		public GameObject totalCoinsTextObj;
		public GameObject priceTextObj;
		//Holds the ISlidingOfferVisualController that the offer's tags switch on
		public GameObject visualController;
		//Where the offer waits off screen, relative to its place
		public Vector3 hiddenOffset;

		private SlidingOfferDealData deal;
		private Vector3 shownPosition;
		private bool isClosing;

		void Awake()
		{
			buyButton.OnClick += onBuy;
			closeButton.OnClick += Close;
		}

		/// <summary>
		/// Shows the deal's image, pack and visual tags, and slides the offer in.
		/// </summary>
		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player)
		{
			deal = (SlidingOfferDealData)promotionData;
			SpriteRenderer spriteRenderer = backgroundObject.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			setText(totalCoinsTextObj, Tools.getNumericFormatString(deal.coinPack.totalCoins));
			setText(priceTextObj, CoinStore.MONEY_SYMBOL + deal.coinPack.dollars.ToString("0.00"));
			((ISlidingOfferVisualController)visualController.GetComponent(typeof(ISlidingOfferVisualController))).Construct(deal.visualIndicationTags);

			shownPosition = transform.localPosition;
			transform.localPosition = shownPosition + hiddenOffset;
			Go.to(transform, SLIDE_DURATION, new GoTweenConfig().localPosition(shownPosition));
		}

		/// <summary>
		/// Buys the deal's pack; nothing is bought before the deal is shown, while the offer is
		/// disabled or once it closes.
		/// </summary>
		private void onBuy()
		{
			if (deal == null || isClosing || !buyButton.enabled)
			{
				return;
			}
			BillingManager.sharedManager().Buy(deal.coinPack.coinPackTag, (purchasedItem, reciept) =>
			{
				if (onPurchase != null)
				{
					onPurchase(deal.coinPack, reciept, deal.saleId);
				}
				Close();
			});
		}

		/// <summary>
		/// Slides the offer out and removes it.
		/// </summary>
		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			Go.to(transform, SLIDE_DURATION, new GoTweenConfig().localPosition(shownPosition + hiddenOffset).onComplete(tween => Destroy(gameObject)));
		}

		/// <summary>
		/// While a spin runs the offer cannot be bought or closed.
		/// </summary>
		public void Disable()
		{
			buyButton.enabled = false;
			closeButton.enabled = false;
		}

		public void Enable()
		{
			buyButton.enabled = true;
			closeButton.enabled = true;
		}

		private static void setText(GameObject textObj, string text)
		{
			((ITextComponent)textObj.GetComponent(typeof(ITextComponent))).text = text;
		}
	}
}
