/*
 * Horizontal coin-pack list used as a tab of the combined store. A single selector sprite marks
 * the chosen pack, packs can carry extra display sprites, and the chosen pack is bought through
 * the billing manager. Construct must run before Start, since Start reads the coinPacks,
 * defaultPackTag and offerDisplay it fills. Start binds packs to buttons by index and preselects
 * one, and onSelect moves the selector and records the tapped button's position. onBuy requests
 * the purchase, and buyActionDelegate maps the result back to CoinPackData and forwards it to
 * onStorePurchase.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public partial class CombinedCoinStoreHorizontal : MonoBehaviour, ICoinStoreScreen
	{
		#region Public Fields
		public tk2dUIItem buyButton;

		public tk2dUIItem[]	coinPackButtons;
		
		public List<CoinPackData> coinPacks;

		public SpriteRenderer background;
		public SpriteRenderer selector;
		#endregion
		private Screen control;
		private	Vector3 purchaseItemPosition = Vector3.zero;
		/// <summary>
		/// Only set by onSelect. Zero means no button was tapped, and buyActionDelegate then
		/// replaces it with the selected pack's button position.
		/// </summary>
		private	Vector3 selectorPosition = Vector3.zero;
		/// <summary>
		/// Maps display property names to textures. It is the dictionary handed to Construct, so
		/// from the combined store it also holds the bar and one-click textures.
		/// </summary>
		private Dictionary<string, Texture2D> offerDisplay;

		private string defaultPackTag = string.Empty;
		private string selectedPackTag;
		private string storefrontResourceRequestTag = string.Empty;

		private CoinStoreManager.OnStorePurchase onStorePurchaseForwarder;
		public CoinStoreManager.OnStorePurchase onStorePurchase
		{
			get
			{
				return onStorePurchaseForwarder;
			}
			set
			{
				onStorePurchaseForwarder = value;
			}
		}
		
		private CoinStoreManager.OnCoinStoreClosed onCoinStoreClosedForwarder;
		public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed
		{
			get
			{
				return onCoinStoreClosedForwarder;
			}
			set
			{
				onCoinStoreClosedForwarder = value;
			}
		}
		
		private CoinStoreType type_Impl;
		public CoinStoreType type
		{
			get
			{
				return type_Impl;
			}
			private set
			{
				type_Impl = value;
			}
		}
		
		public Vector3 PurchasedItemPosition
		{
			get
			{
				return this.purchaseItemPosition;
			}
		}
		

		public void Construct(string resourceRequestTag, Texture2D backgroundTexture, Texture2D selectorTexture, Dictionary<string, Texture2D> displayOptions)
		{
			this.coinPacks				= AppEnvironment.instance.getCoinPacks();
			this.defaultPackTag			= AppEnvironment.instance.getDefaultCoinPack();

			this.storefrontResourceRequestTag = resourceRequestTag;
			this.offerDisplay = displayOptions;

			// Sprites are replaced only when both textures are given; otherwise the prefab's
			// sprites stay. Each sprite is pivoted at its centre with one pixel per unit.
			if(backgroundTexture != null)
			{
				if(selectorTexture != null)
				{
					this.background.sprite			= Sprite.Create( backgroundTexture, new Rect(0,0,backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f), 1f, 0, SpriteMeshType.FullRect);
					this.selector.sprite			= Sprite.Create( selectorTexture, new Rect(0,0,selectorTexture.width, selectorTexture.height), new Vector2(0.5f, 0.5f), 1f, 0, SpriteMeshType.FullRect);
				}
			}
			// Hidden until setSelected places it over a pack.
			this.selector.gameObject.SetActive( false );
		}
		
		void Start()
		{
			this.type = CoinStoreType.HORIZONTAL_OFFERS_COIN_STORE;
			
			buyButton.OnClickUIItem					+= onBuy;
			this.control							= GetComponent<Screen>();

			bool correctPackFound			= isValidCoinPack( defaultPackTag );
			
			for( int coinPackIndex = 0; coinPackIndex < coinPacks.Count; ++coinPackIndex )
			{
				// Packs beyond the number of buttons are not shown.
				if( coinPackIndex >= this.coinPackButtons.Length )
				{
					break;
				}
				tk2dUIItem uiItem									= this.coinPackButtons[coinPackIndex];
				HorizontalCoinPackButton packButton		= uiItem.GetComponent<HorizontalCoinPackButton>();
				CoinPackData coinPack								= this.coinPacks[coinPackIndex];
				
				packButton.setCoinPackID( coinPack.coinPackTag );
				
				//Remove any display indicators if we are meant to.
				if(coinPack.DisplayProperties.Contains("NoDisplayTexture"))
				{
					packButton.freeCoinsTextObj.SetActive(false);
					packButton.totalCoinsTextObj.SetActive(false);
				}
				//Attach display texture for Coin Packs.
				//We want to display a special graphic for some indicated packs.
				Sprite displaySprite = getSpriteForDisplayProperties(coinPack.DisplayProperties);
				if(displaySprite != null)
				{
					packButton.setDisplayOptionSprite( displaySprite );
				}
				
				// With a valid default, every pack whose tag ends with it moves the selector, and
				// the last one keeps selectedPackTag. Otherwise the first pack is selected.
				// Preselection leaves selectorPosition at zero.
				if( correctPackFound == true )
				{
					if( coinPack.coinPackTag.EndsWith( this.defaultPackTag ) == true )
					{
						this.selectedPackTag = coinPack.coinPackTag;
						this.setSelected( packButton );
					}
				}
				else if( coinPackIndex == 0 )
				{
					this.selectedPackTag = coinPack.coinPackTag;
					this.setSelected( packButton );
				}
				
				string totalCoinsInPack	= Tools.getNumericFormatString( coinPack.totalCoins );
				// Here the bonus is shown as the pack's freeCoins count, not as a percentage.
				string bonusCoins = Tools.getNumericFormatString(coinPack.freeCoins);
				
				// Needs a decimal point in the dollar string; a whole amount gives one part and
				// price[1] throws.
				string[] price		= coinPack.dollars.ToString().Split('.');
				string price_Str	= CoinStore.MONEY_SYMBOL + price[0] + "." + price[1];
				
				int baseCoinAmount		= coinPack.coins;
				
				string coins_Str		= Tools.getNumericFormatString( baseCoinAmount );
				
				packButton.setDisplay( coins_Str, bonusCoins,totalCoinsInPack, price_Str);
				
				uiItem.OnClickUIItem	+= onSelect;
			}
		}

		/// <summary>
		/// Returns a sprite for the first property, in list order, that has a texture in
		/// offerDisplay, pivoted at its left-middle edge. Returns null when none matches.
		/// </summary>
		private Sprite getSpriteForDisplayProperties(List<string> displayProperties)
		{
			foreach(string displayProperty in displayProperties)
			{
				if(this.offerDisplay.ContainsKey(displayProperty))
				{
					Texture2D propertySprite = this.offerDisplay[displayProperty] ;
					return Sprite.Create(offerDisplay[displayProperty], new Rect(0,0,propertySprite.width,propertySprite.height), new Vector2(0f, 0.5f), 1f, 0, SpriteMeshType.FullRect);
				}
			}
			return null;

		}
		void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition)
		{
			CoinPackData purchasedPack	= coinPacks.Find( pack => pack.coinPackTag == purchasedItemID);
			this.purchaseItemPosition	= purchasedItemPosition;
			LogManager.sharedManager.Log( purchasedPack);
			this.onStorePurchase(purchasedPack, reciept);
		}
		void onItemPurchased(PurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
		{
			// Find gives null when no pack's tag equals the item's Id, and that null is logged and
			// forwarded as is.
			CoinPackData purchasedPack	= coinPacks.Find( pack => pack.coinPackTag == purchasedItem.Id );
			this.purchaseItemPosition	= purchasedItemPosition;
			LogManager.sharedManager.Log( purchasedPack );
			this.onStorePurchase( purchasedPack, reciept );
		}

		/// <summary>
		/// Only the single selector moves, so no per-button deselect step is needed.
		/// </summary>
		void onSelect ( tk2dUIItem sender )
		{
			HorizontalCoinPackButton button		= sender.GetComponent<HorizontalCoinPackButton>();
			setSelected(button);
			this.selectedPackTag		= button.coinPackID;
			this.selectorPosition		= sender.transform.position;
		}

		void	onBuy( tk2dUIItem sender )
		{
			// The analytics below is sent in the same call as the request, not from
			// buyActionDelegate. Both events carry Offered = No.
			BillingManager.sharedManager().Buy( this.selectedPackTag, buyActionDelegate);
			Dictionary<string, string> jsonAnalyticParameters = new Dictionary<string, string>()
			{
				{ "PurchasedItemID", this.selectedPackTag },
				{"Offered", "No"}
			};

			AnalyticsManager.sharedManager().reportEvent(eventCoinPurchased, jsonAnalyticParameters );
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(standardCoinPackPurchased, jsonAnalyticParameters);
		}

		/// <summary>
		/// True only when the tag is non-null, starts with CoinPack.DEFAULT_TAG and is a suffix of
		/// some pack's tag.
		/// </summary>
		bool isValidCoinPack( string coinPack )
		{
			if(	( coinPack == null )
			  || ( coinPack.StartsWith( CoinPack.DEFAULT_TAG ) == false ) )
			{
				return false;
			}
			
			foreach( CoinPackData pack in coinPacks )
			{
				if( pack.coinPackTag.EndsWith( coinPack ) == true )
				{
					return true;
				}
			}
			
			return false;
		}

		void setSelected(HorizontalCoinPackButton button)
		{
			this.selector.transform.position = button.getPositionForSelectionBar();
			this.selector.gameObject.SetActive( true );
		}

		void	onClose()
		{
			this.control.Close();
			this.onCoinStoreClosed();
		}

		/// <summary>
		/// Scans the same index-paired buttons as Start and returns the position of the first whose
		/// pack tag ends with selectedPackTag. Returns Vector3.zero if none does.
		/// </summary>
		private Vector3 getDefaultPurchaseItemPosition()
		{
			for( int coinPackIndex = 0; coinPackIndex < coinPacks.Count; ++coinPackIndex )
			{
				if( coinPackIndex >= this.coinPackButtons.Length )
				{
					break;
				}
				tk2dUIItem uiItem									= this.coinPackButtons[coinPackIndex];
				HorizontalCoinPackButton packButton		= uiItem.GetComponent<HorizontalCoinPackButton>();
				CoinPackData coinPack								= this.coinPacks[coinPackIndex];

				if( coinPack.coinPackTag.EndsWith( this.selectedPackTag ) == true )
				{
					return uiItem.transform.position;
				}
			}
			return Vector3.zero;
		}
		
		void OnDestroy()
		{
			// Drops the close listener so the destroyed object keeps no reference to it.
			this.onCoinStoreClosed = null;
		}

		public GameObject getCoinstoreScreenObject()
		{
			return gameObject;
		}

		/// <summary>
		/// Billing callback that plays the store sound, then forwards the purchase. For example, if
		/// the player buys the preselected pack without tapping, selectorPosition is zero, so that
		/// pack's button position is looked up and cached before forwarding.
		/// </summary>
		private void buyActionDelegate(PurchasableItem purchasedItem, string reciept)
		{
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(Tools.STORE_2_SFX_NAME, this.storefrontResourceRequestTag));
			if(this.selectorPosition == Vector3.zero)
			{
				this.selectorPosition = getDefaultPurchaseItemPosition();
			}
			onItemPurchased(purchasedItem, reciept, this.selectorPosition);
		}
	}
}
