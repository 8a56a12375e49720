/*
 * Runs the horizontal offers store, where the player selects a pack and then presses one buy
 * button. Create reports a display event and instantiates the prefab. It also loads the pack list
 * and default pack, and swaps in the background and selector art. Start fills one button per pack,
 * picks the first selection, and wires up selecting, buying and closing. The chosen tag is kept in
 * m_currCoinPack and the chosen button's position in m_destPosition; onBuy's callback forwards the
 * matching pack, receipt and a position to onStorePurchase.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
	public class HorizontalOffersCoinStoreScreen : MonoBehaviour, ICoinStoreScreen
	{
		public tk2dUIItem	closeButton;
		public tk2dUIItem	buyButton;

		public	tk2dUIItem[]	coinPackButtons;

		public	List<CoinPackData>	coinPacks;
		
		public SpriteRenderer	background;
		public SpriteRenderer	selector;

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

		public Vector3 PurchasedItemPosition { get { return m_purchasedItemPosition; } }

		private Vector3	m_destPosition		= Vector3.zero;

		private string	m_defaultCoinPack	= string.Empty;

		private Screen	m_screen;

		private Vector3	m_purchasedItemPosition;

		private string	m_currCoinPack;

		private string	m_resourceRequestTag = string.Empty;

		private CoinStoreManager.OnStorePurchase	m_onStorePurchase;

		private CoinStoreManager.OnCoinStoreClosed	m_onCoinStoreClosed;

		private CoinStoreType	m_type;

		public static HorizontalOffersCoinStoreScreen Create(string resourceRequestTag, GameObject parent, Texture2D backgroundTexture, Texture2D selectorTexture)
		{
            AnalyticsManager.sharedManager().reportEvent("Coin Store- Display player prepurchase upsell", null);

			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("Prfb_CSHorizontalOffers_v2_11.12.15", resourceRequestTag);
			GameObject	o		= (GameObject) Instantiate(prefab);
			HorizontalOffersCoinStoreScreen screen = o.GetComponent<HorizontalOffersCoinStoreScreen>();

			screen.coinPacks = AppEnvironment.instance.getCoinPacks();
			screen.m_defaultCoinPack = AppEnvironment.instance.getDefaultCoinPack();

			o.transform.parent = parent.transform;
			screen.m_resourceRequestTag = resourceRequestTag;

			// Replaces the art only when both textures are given; otherwise the prefab's sprites
			// stay.
			if (backgroundTexture != null)
			{
				if (selectorTexture != null)
				{
    				screen.background.sprite = Sprite.Create(backgroundTexture, new Rect(0f, 0f, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
    				screen.selector.sprite	= Sprite.Create(selectorTexture, new Rect(0f, 0f, selectorTexture.width, selectorTexture.height), new Vector2(0.5f, 0.5f));
    			}
            }

			// Stays hidden until setSelected places it on a button.
			screen.selector.gameObject.SetActive(false);

			return screen;
		}
		
		private void Start()
		{
			type					= CoinStoreType.HORIZONTAL_OFFERS_COIN_STORE;
			buyButton.OnClickUIItem	+= onBuy;
			m_screen				= GetComponent<Screen>();
			closeButton.OnClick		+= onClose;

			// When the default tag is usable, each button whose tag ends with it is selected in
			// turn, so the last match in list order stays current. Otherwise the first pack is
			// selected.
			bool validCoinPack		= isValidCoinPack(m_defaultCoinPack);

			// Covers only as many packs as there are buttons.
			for (int count = 0; count < coinPacks.Count; count++)
			{
				if (count >= coinPackButtons.Length) break;
				
				tk2dUIItem button = coinPackButtons[count];
				HorizontalCoinPackButton	coinPackButton	= button.GetComponent<HorizontalCoinPackButton>();
				CoinPackData				currentData		= coinPacks[count];

				coinPackButton.setCoinPackID(currentData.coinPackTag);
				if (validCoinPack)
				{
					if (currentData.coinPackTag.EndsWith(m_defaultCoinPack))
					{
						m_currCoinPack = currentData.coinPackTag;
						setSelected(coinPackButton);
					}
				}
				else if (count == 0)
				{
					m_currCoinPack = currentData.coinPackTag;
					setSelected(coinPackButton);
				}

				string totalCoinsText		= Tools.getNumericFormatString(currentData.totalCoins);
				string freeCoinTextAmount	= Tools.getNumericFormatString(currentData.freeCoins);
				// Appends the dollar value to "$" using the number's default formatting, so 4.99
				// gives "$4.99".
				string price				= "$" + currentData.dollars;
				int coins					= currentData.coins;
				string coinText				= Tools.getNumericFormatString(coins);
				coinPackButton.setDisplay(coinText, freeCoinTextAmount, totalCoinsText, price);

				button.OnClickUIItem += onSelect;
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
		/// Matches the pack by the item Id and stores the position for PurchasedItemPosition. It
		/// logs the pack and hands it with the receipt to onStorePurchase.
		/// </summary>
		private void onItemPurchased(PurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
		{
			var pack = coinPacks.Find(p => p.coinPackTag == purchasedItem.Id);
			m_purchasedItemPosition = purchasedItemPosition;

			LogManager.sharedManager.Log(pack);
			onStorePurchase(pack, reciept);
		}
		
		/// <summary>
		/// Moves the selector, makes this pack current and keeps the button's position for the
		/// purchase callback.
		/// </summary>
		private void onSelect(tk2dUIItem sender)
		{
			HorizontalCoinPackButton coinPackButton = sender.GetComponent<HorizontalCoinPackButton>();
			setSelected(coinPackButton);
			m_currCoinPack = coinPackButton.coinPackID;
			m_destPosition = sender.transform.position;
		}
		
		/// <summary>
		/// Buys whatever pack is current, as set by Start or onSelect. The analytics events are
		/// reported on press, outside the callback.
		/// </summary>
		private void onBuy(tk2dUIItem sender)
		{
			BillingManager.sharedManager().Buy(m_currCoinPack, (purchasedItem, reciept) =>
			{
				    SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AUDIO_BUY_BUTTON_1",m_resourceRequestTag));
				    // m_destPosition stays zero until the player selects a button, so buying the
				    // first selection looks its button up instead.
				    if (m_destPosition == Vector3.zero)
				    {
					    m_destPosition = getDefaultPurchaseItemPosition();
				    }
				    onItemPurchased(purchasedItem, reciept, m_destPosition);
			});

			Dictionary<string, string> eventParameters = new Dictionary<string, string>
					{
						{ "coinPackTag", m_currCoinPack },
						{ "purchaseAnalyticsLocation", AnalyticsManager.PURCHASE_ANALYTICS_LOCATION_HORIZONTAL_OFFERS_COIN_STORE }
					};

			AnalyticsManager.sharedManager().reportEvent("Coin Store- Purchase Pressed", eventParameters);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("Product Purchase Initiated", eventParameters);
		}

		/// <summary>
		/// Accepts a tag only when it is non-null, starts with "PC" and ends at least one pack's
		/// tag. An empty pack list gives false.
		/// </summary>
		private bool isValidCoinPack(string coinPack)
		{
			if (coinPack == null || !coinPack.StartsWith("PC")) return false;

			foreach (var chip in coinPacks)
			{
				if (chip.coinPackTag.EndsWith(coinPack))
				{
					return true;
				}
			}

			return false;
		}
		
		private void setSelected(HorizontalCoinPackButton button)
		{
			selector.transform.position = button.getPositionForSelectionBar();
			selector.gameObject.SetActive(true);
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
		/// Returns the position of the first button whose pack tag ends with the current tag,
		/// scanning no further than the button count. Returns Vector3.zero when nothing matches.
		/// </summary>
		private Vector3 getDefaultPurchaseItemPosition()
		{
			for (int count = 0; count < this.coinPacks.Count; count++)
			{
				if (count >= coinPackButtons.Length) break;
				
				tk2dUIItem button							= this.coinPackButtons[count];
				HorizontalCoinPackButton	coinPackButton	= button.GetComponent<HorizontalCoinPackButton>();
				CoinPackData				currentData		= this.coinPacks[count];
			
				if (currentData.coinPackTag.EndsWith(m_currCoinPack))
				{
					return button.transform.position;
				}
			}

			return Vector3.zero;
		}
		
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
