/*
 * Builds the one-click store screen, where tapping a pack button buys that pack directly.
 * Construct supplies the premium pack list, sale textures keyed by display property and an
 * optional background. Start then fills one button per pack and subscribes each button to onBuy.
 * onBuy starts the purchase for that button's tag and reports analytics. The purchase callback
 * plays a sound, records the button position as PurchasedItemPosition and hands the matching pack
 * and receipt to onStorePurchase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class CombinedStoreOneClick : MonoBehaviour, ICoinStoreScreen
	{
		public tk2dUIItem[]	coinPackButtons;

		public List<CoinPackData>	coinPacks;

		public SpriteRenderer	background;

		public CoinStoreManager.OnStorePurchase onStorePurchase
		{
			get
			{
				return m_onStorePurchase;
			}
			set
			{
				m_onStorePurchase = value;
			}

		}

		public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed
		{
			get
			{
				return m_onCoinStoreClosed;
			}
			set
			{
				m_onCoinStoreClosed = value;
			}

		}

		public CoinStoreType type
		{
			get
			{
				return m_type;
			}
			private set
			{
				m_type = value;
			}

		}

		public Vector3 PurchasedItemPosition
		{
			get { return m_purchasedItemPosition; }
		}

		private string	m_resourceRequestTag	= string.Empty;

		private Texture2D	m_backgroundTexture;

		private Screen	m_screen;

		private Vector3	m_purchasedItemPosition;

		private Dictionary<string, Texture2D>	m_displayOptions;

		private CoinStoreManager.OnStorePurchase	m_onStorePurchase;

		private CoinStoreManager.OnCoinStoreClosed	m_onCoinStoreClosed;

		private CoinStoreType	m_type;

		/// <summary>
		/// Has to run before Start, which reads coinPacks and m_displayOptions. A null background
		/// texture leaves the prefab's sprite in place.
		/// </summary>
		public void Construct(string resourceRequestTag, Texture2D backgroundTexture, Dictionary<string, Texture2D> displayOptions)
		{
			coinPacks = AppEnvironment.instance.getPremiumCoinPacks();
			m_resourceRequestTag = resourceRequestTag;
			
			m_displayOptions = displayOptions;
			
			if (backgroundTexture != null)
			{
				background.sprite = Sprite.Create(backgroundTexture, new Rect(0f, 0f, (float) backgroundTexture.width, (float) backgroundTexture.height), new Vector2(0.5f, 0.5f));
			}
		}

		private void Start()
		{
			type		= CoinStoreType.ONE_CLICK_COIN_STORE;
			m_screen	= GetComponent<Screen>();

			// Stops at whichever is shorter, the pack list or the button array, so extra packs get
			// no button and extra buttons keep their prefab contents.
			for (int count = 0; count < coinPacks.Count; count++)
			{
				if (count >= coinPackButtons.Length) break;
				
				tk2dUIItem button = coinPackButtons[count];
				OneClickCoinPackButton coinPackButton = button.GetComponent<OneClickCoinPackButton>();
				CoinPackData currentData = coinPacks[count];

				// The sale indicator changes only when a property matches; with no match the
				// button keeps its existing sprite.
				Sprite displayOption = getSpriteForDisplayProperties(currentData.DisplayProperties);	
				if (displayOption != null)
				{
					coinPackButton.setSaleDisplaySprite(displayOption);
				}

				coinPackButton.setCoinPackID(currentData.coinPackTag);
				coinPackButton.SetDollars(currentData.dollars);

				string coinAmountText	= Tools.getNumericFormatString(currentData.premiumCoins);
				coinPackButton.setDisplay(coinAmountText);
				
				button.OnClickUIItem += onBuy;
			}
		}

		/// <summary>
		/// Walks the properties in list order and builds a sprite from the first one that has a
		/// texture in m_displayOptions, so an earlier property wins over a later one. An empty list
		/// or no match returns null, and each call creates a new sprite.
		/// </summary>
		private Sprite getSpriteForDisplayProperties(List<string> displayProperties)
		{
			foreach(string propertyString in displayProperties)
			{
				if (m_displayOptions.ContainsKey(propertyString))
				{
					Texture2D texture = m_displayOptions[propertyString];
					return Sprite.Create(m_displayOptions[propertyString], new Rect(0f, 0f, (float) texture.width, (float) texture.height), new Vector2(0.5f, 0.5f));
				}
			}

			return null;
		}

		private void setCoinImages()
		{
			for (int count = 0; count < this.coinPacks.Count; count++)
			{
				tk2dUIItem button = this.coinPackButtons[count];
				OneClickCoinPackButton coinPackButton = button.GetComponent<OneClickCoinPackButton>();
				coinPackButton.setImage(m_backgroundTexture);
			}
		}

		private void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition)
		{
			var pack = coinPacks.Find(p => p.coinPackTag == purchasedItemID);
			m_purchasedItemPosition = purchasedItemPosition;

			LogManager.sharedManager.Log(pack);
			onStorePurchase(pack, reciept);
		}

		/// <summary>
		/// Finds the pack whose tag equals the item Id (Find yields the default value when none
		/// matches), then stores the position for PurchasedItemPosition. It logs the pack and
		/// passes it with the receipt to onStorePurchase.
		/// </summary>
		private void onItemPurchased(PurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
		{
			var pack = coinPacks.Find(p => p.coinPackTag == purchasedItem.Id);
			m_purchasedItemPosition = purchasedItemPosition;

			LogManager.sharedManager.Log(pack);
			onStorePurchase(pack, reciept);
		}

		/// <summary>
		/// The pack comes from the pressed button's own tag, which Start set. Both analytics events
		/// are sent as soon as the buy is requested, outside the purchase callback. Only the
		/// callback plays the sound and reports the purchase with the button's position.
		/// </summary>
		private void onBuy(tk2dUIItem sender)
		{
			OneClickCoinPackButton button = sender.GetComponent<OneClickCoinPackButton>();
			BillingManager.sharedManager().Buy(button.coinPackID, (purchasedItem, reciept) =>
			{
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AUDIO_BUY_BUTTON_1", m_resourceRequestTag));
				onItemPurchased(purchasedItem, reciept, sender.transform.position);
			});

			Dictionary<string, string> eventParameters = new Dictionary<string, string>
			{
				{ "coinPackTag", button.coinPackID },
				{ "purchaseAnalyticsLocation", AnalyticsManager.PURCHASE_ANALYTICS_LOCATION_ONE_CLICK_COIN_STORE }
			};

			AnalyticsManager.sharedManager().reportEvent("Coin Store- Purchase Pressed", eventParameters);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("Product Purchase Initiated", eventParameters);
		}

		/// <summary>
		/// Closes the screen first, then notifies the close listener.
		/// </summary>
		private void onClose()
		{
			m_screen.Close();
			onCoinStoreClosed();
		}

		/// <summary>
		/// Drops the close listener when the object is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			onCoinStoreClosed = null;
		}

		public GameObject getCoinstoreScreenObject()
		{
			return gameObject;
		}
	}
}
