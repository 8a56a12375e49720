using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The promotion screen that offers one coin pack (the single-pack deal, SinglePackDealData);
	/// onPurchase gets the bought pack, the receipt and the sale id.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class SinglePackScreen : MonoBehaviour, IPromotionScreen
	{
		/// <summary>
		/// The promotion type of SinglePackDealData, the data this screen shows.
		/// </summary>
		public static readonly string PROMOTION_TYPE = A.j.afs(81146);

		public Action<CoinPackData, string, string> onPurchase;

		public GameObject backgroundObject;
		public tk2dUIItem buyButton;
		public tk2dUIItem closeButton;
		public GameObject totalCoinsTextObj;
		public GameObject priceTextObj;
		public GameObject timeLeftTextObj;
		public GameObject packsLeftTextObj;

		private Screen screen;
		private SinglePackDealData deal;

		void Awake()
		{
			screen = GetComponent<Screen>();
			buyButton.OnClick += onBuy;
			closeButton.OnClick += Close;
		}

		/// <summary>
		/// Shows the deal's image and pack; the countdown and the packs left show only when the
		/// deal says so, and the close button only when the deal allows it.
		/// </summary>
		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player)
		{
			deal = (SinglePackDealData)promotionData;
			SpriteRenderer spriteRenderer = backgroundObject.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));

			setText(totalCoinsTextObj, Tools.getNumericFormatString(deal.coinPack.totalCoins));
			setText(priceTextObj, CoinStore.MONEY_SYMBOL + deal.coinPack.dollars.ToString("0.00"));
			timeLeftTextObj.SetActive(deal.DisplayTimeLeftForPack);
			setText(timeLeftTextObj, TimeSpan.FromSeconds(deal.TimeLeftForPack).ToString(@"hh\:mm\:ss"));
			packsLeftTextObj.SetActive(deal.DisplayNumberOfPacksLeft);
			setText(packsLeftTextObj, deal.NumberOfPacksLeft.ToString());
			closeButton.gameObject.SetActive(deal.showCloseButton);
		}

		/// <summary>
		/// Buys the deal's pack; nothing is bought before the deal is shown or while the screen closes.
		/// </summary>
		private void onBuy()
		{
			if (deal == null || screen.isClosing)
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

		public void Close()
		{
			if (!screen.isClosing)
			{
				screen.Close();
			}
		}

		private static void setText(GameObject textObj, string text)
		{
			((ITextComponent)textObj.GetComponent(typeof(ITextComponent))).text = text;
		}
	}
}
