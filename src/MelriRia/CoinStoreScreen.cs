/*
 * Shows a set of coin packs from the app's configured pack list, lets the player pick one, and
 * sends that pick to the billing manager. Create instantiates the store prefab, fills coinPacks
 * and defaultPackTag, and parents the object. Start then pairs buttons with packs by index and
 * preselects one. onSelect keeps selectedPackTag and selectorPosition current, and onBuy passes
 * the tag to BillingManager. The Buy callback maps the tag back to CoinPackData and hands it to
 * onStorePurchase.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public partial class CoinStoreScreen : MonoBehaviour, ICoinStoreScreen
	{
		#region Public Fields

		public tk2dUIItem	closeButton;
		public tk2dUIItem	buyButton;

		public tk2dUIItem[]	coinPackButtons;

		public List<CoinPackData> coinPacks;

		#endregion
		private Screen		control;
		private	Vector3		purchaseItemPosition;
		/// <summary>
		/// Position of the last tapped pack button. It stays Vector3.zero if the player buys the
		/// preselected pack without tapping, and it becomes PurchasedItemPosition once a purchase
		/// completes.
		/// </summary>
		private	Vector3		selectorPosition;

		/// <summary>
		/// Set by Create. Start checks it with isValidCoinPack and falls back to the first pack
		/// when it fails.
		/// </summary>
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

		//This is the standard method for Creating store screens for BillingManager stores
		public static CoinStoreScreen Create(string resourceRequestTag, GameObject parent)
		{
			AnalyticsManager.sharedManager().reportEvent(eventEnterCoinStore, null);

			GameObject prefab				= ResourceManager.sharedManager.LoadPrefab( CoinStoreManager.STORE_PREFAB_NAME, resourceRequestTag );
			GameObject storeObject			= Object.Instantiate( prefab ) as GameObject;
			CoinStoreScreen coinStoreScreen	= storeObject.GetComponent<CoinStoreScreen>();

			// Create must run before Start, because Start reads coinPacks and defaultPackTag, and
			// they are only filled here.
			coinStoreScreen.coinPacks		= AppEnvironment.instance.getCoinPacks();
			coinStoreScreen.defaultPackTag	= AppEnvironment.instance.getDefaultCoinPack();

			storeObject.transform.parent	= parent.transform;
			coinStoreScreen.storefrontResourceRequestTag = resourceRequestTag;

			return coinStoreScreen;
		}
		
		/// <summary>
		/// Buttons are paired with packs by index, so coinPackButtons needs at least as many
		/// entries as coinPacks.
		/// </summary>
		void Start()
		{
			this.type = CoinStoreType.REGULAR_COIN_STORE;

			buyButton.OnClickUIItem					+= onBuy;
			this.control							= GetComponent<Screen>();
			this.closeButton.OnClick				+=
			delegate			
			{
				this.onClose();
			};
			
			bool correctPackFound			= isValidCoinPack( defaultPackTag );
			
			for( int coinPackIndex = 0; coinPackIndex < coinPacks.Count; ++coinPackIndex )
			{
				tk2dUIItem uiItem		= this.coinPackButtons[coinPackIndex];
				CoinPackButton packButton = uiItem.GetComponent<CoinPackButton>() as CoinPackButton;
				CoinPackData coinPack	= this.coinPacks[coinPackIndex];
				
				packButton.setCoinPackID( coinPack.coinPackTag );
				// With a valid default, every pack whose tag ends with it is marked selected, and
				// the last such pack keeps selectedPackTag. Otherwise the first pack is chosen.
				// With no packs, selectedPackTag stays null.
				if( correctPackFound == true )
				{
					if( coinPack.coinPackTag.EndsWith( this.defaultPackTag ) == true )
					{
						this.selectedPackTag = coinPack.coinPackTag;
						packButton.setIsSelected( true );
					}
				}
				else if( coinPackIndex == 0 )
				{
					this.selectedPackTag = coinPack.coinPackTag;
					packButton.setIsSelected( true );
				}
				
				string totalCoinsInPack	= Tools.getNumericFormatString( coinPack.totalCoins );
				
				string price			= CoinStore.MONEY_SYMBOL + coinPack.dollars.ToString();
				
				int baseCoinAmount		= coinPack.coins;
				
				// This is the bonus share of the base amount, rounded. For example, totalCoins
				// 1200 and coins 1000 give (1200 - 1000) / 1000 * 100 = 20, shown as "20%".
				int bonusPercent		= Mathf.RoundToInt( (((float)coinPack.totalCoins - (float)baseCoinAmount) / (float)baseCoinAmount) * 100.0f);
				
				string bonus_Str		= Tools.getNumericFormatString( baseCoinAmount );
				
				// The first argument is the formatted base coin count.
				packButton.setDisplay( bonus_Str, bonusPercent.ToString() + "%", totalCoinsInPack, price);
				
				uiItem.OnClickUIItem	+= onSelect;
			}
		}

		void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition)
		{
			// Find returns null when no pack's tag equals the ID, and that null is then logged and
			// forwarded.
			CoinPackData purchasedPack	= coinPacks.Find( pack => pack.coinPackTag == purchasedItemID);
			this.purchaseItemPosition	= purchasedItemPosition;
			LogManager.sharedManager.Log( purchasedPack);
			this.onStorePurchase(purchasedPack, reciept);
		}
		void onItemPurchased(PurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
		{
			CoinPackData purchasedPack	= coinPacks.Find( pack => pack.coinPackTag == purchasedItem.Id );
			this.purchaseItemPosition	= purchasedItemPosition;
			LogManager.sharedManager.Log( purchasedPack );
			this.onStorePurchase( purchasedPack, reciept );
		}

		void onSelect ( tk2dUIItem sender )
		{
			// Clears every button first so only the tapped one stays highlighted.
			for( int coinPackButtonIndex = 0; coinPackButtonIndex < coinPackButtons.Length; ++coinPackButtonIndex)
			{
				tk2dUIItem uiItem		= this.coinPackButtons[coinPackButtonIndex];
				CoinPackButton packButton = uiItem.GetComponent<CoinPackButton>() as CoinPackButton;
				packButton.setIsSelected( false );
			}

			CoinPackButton button		= sender.GetComponent<CoinPackButton>() as CoinPackButton;
			button.setIsSelected( true );

			this.selectedPackTag		= button.coinPackID;
			this.selectorPosition		= sender.transform.position;
		}

		void	onBuy( tk2dUIItem sender )
		{
			// The callback plays the offer sound and reports the purchase with the position of the
			// last tapped button.
			BillingManager.sharedManager().Buy( this.selectedPackTag, ( System.Action<PurchasableItem, string> )((PurchasableItem purchasedItem, string reciept) =>
			                                                                                              {
				SoundManager.sharedManager().playEffect( ResourceManager.sharedManager.LoadSound( CoinStoreManager.CLICK_OFFER_SFX_NAME, this.storefrontResourceRequestTag ));
				this.onItemPurchased( purchasedItem, reciept, this.selectorPosition );
			} ) );

			Dictionary<string, string> jsonAnalyticParameters = new Dictionary<string, string>()
			{
				{ "PurchasedItemID", this.selectedPackTag }
			};

			// Analytics is sent in the same call as the purchase request, not from the purchase
			// callback.
			AnalyticsManager.sharedManager().reportEvent(eventCoinPurchased, jsonAnalyticParameters );
		}

		/// <summary>
		/// True only when the tag is non-null, starts with CoinPack.DEFAULT_TAG and is a suffix of
		/// at least one pack's tag.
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

		void	onClose()
		{
			// The closed callback is invoked right after Close is called, not from a completion
			// callback.
			this.control.Close();
			this.onCoinStoreClosed();
		}

		void OnDestroy()
		{
			// Drops the listener so the destroyed screen keeps no reference to it.
			this.onCoinStoreClosed = null;
		}

		public GameObject getCoinstoreScreenObject()
		{
			return gameObject;
		}
	}
}
