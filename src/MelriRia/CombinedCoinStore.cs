/*
 * Hosts two coin-store tabs, horizontal offers and one-click offers, inside one screen and
 * switches between them. Create instantiates the prefab and records the resource tag. Construct
 * then builds both child stores, routes their purchase callbacks to this object's onStorePurchase,
 * and wires the tab and close buttons. ChangeState shows one child, hides the other, and keeps the
 * shown one as activeCoinStore, which serves PurchasedItemPosition.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class CombinedCoinStore : MonoBehaviour, ICoinStoreScreen
	{
		#region External Set References
		public GameObject HorizontalOffers;
		public GameObject OneClickOffers;
		#endregion

		#region Private members
		private string storefrontResourceRequestTag;

		/// <summary>
		/// Starts as UNSET, the enum's first value, so the first ChangeState call always applies.
		/// </summary>
		private TABState currentStoreTabState;

		private enum TABState
		{
			UNSET,
			ONECLICK,
			HORIZONTAL
		};
		#endregion

		#region Public Objects

		// Tab Buttons
		public GameObject oneClickStoreTabButton;
		public GameObject horizontalStoreTabButton;

		public GameObject closeButton;
		
		#endregion

		#region Private References
		ICoinStoreScreen activeCoinStore;
		private Screen control;
		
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
		#endregion
		#region Static Callers
		/// <summary>
		/// Store tab depends on currency: coin purchases open the horizontal offers, every other
		/// currency opens the one-click offers.
		/// </summary>
		public static CombinedCoinStore Create(string resourceRequestTag, Dictionary<string, Texture2D> displayOptions, StoreCurrencyType currencyType)
		{
			GameObject prefab				= ResourceManager.sharedManager.LoadPrefab( CoinStoreManager.STORE_PREFAB_NAME, resourceRequestTag );
			GameObject storeObject			= Object.Instantiate( prefab ) as GameObject;
			CombinedCoinStore coinStoreScreen	= storeObject.GetComponent<CombinedCoinStore>();
			// Set before Construct, because Construct passes this tag to both child stores.
			coinStoreScreen.storefrontResourceRequestTag = resourceRequestTag;
			
			coinStoreScreen.Construct(displayOptions);
			if(currencyType == StoreCurrencyType.COINS)
			{
				coinStoreScreen.ChangeState(TABState.HORIZONTAL);
			}
			else
			{
				coinStoreScreen.ChangeState(TABState.ONECLICK);
			}
			return coinStoreScreen;
		}
		
		/// <summary>
		/// displayOptions must hold the keys BarBackground, BarSelector and OneClickBackground, or
		/// the indexer throws KeyNotFoundException. The whole dictionary is also passed to both
		/// children for per-pack display textures.
		/// </summary>
		private void Construct(Dictionary<string, Texture2D> displayOptions)
		{
			//Create variables
			Texture2D background1 = displayOptions["BarBackground"];
			Texture2D selector1 = displayOptions[ "BarSelector" ];
			CombinedCoinStoreHorizontal horizontalStoreScript = HorizontalOffers.GetComponent<CombinedCoinStoreHorizontal>();
			horizontalStoreScript.Construct(this.storefrontResourceRequestTag, background1, selector1, displayOptions);
			// Child purchases come back through these handlers and are relayed unchanged to
			// onStorePurchase.
			horizontalStoreScript.onStorePurchase = new CoinStoreManager.OnStorePurchase(HorizontalOffersStorePurchase);
			
			//One Click Offers -----------------------------
			Texture2D OneClickBackground = displayOptions[ "OneClickBackground" ];
			CombinedStoreOneClick oneClickScript = OneClickOffers.GetComponent<CombinedStoreOneClick>();
			oneClickScript.Construct(storefrontResourceRequestTag, OneClickBackground, displayOptions);
			oneClickScript.onStorePurchase = new CoinStoreManager.OnStorePurchase(OnClickOffersStorePurchase);
			
			//Attach all buttons
			//One Click Offer Tab
			tk2dUIItem oneClickTabStoreButtonItem = oneClickStoreTabButton.GetComponent<tk2dUIItem>();
			oneClickTabStoreButtonItem.OnClick += OneClickTabUIItem_OnClick;
			
			//Horizontal Offered Offer Tab
			tk2dUIItem horizontalStorefrontTabUIItem = horizontalStoreTabButton.GetComponent<tk2dUIItem>();
			horizontalStorefrontTabUIItem.OnClick += HorizontalOfferStoreUIItem_OnClick;
			
			//Close Button
			tk2dUIItem closeButtonItem = closeButton.GetComponent< tk2dUIItem>();
			closeButtonItem.OnClick += CloseButtonItem_OnClick;
			
			//Screen controller
			control = GetComponent<Screen>();
		}

		private void CloseButtonItem_OnClick ()
		{
			// onCoinStoreClosed is deferred to the completion callback handed to Close.
			control.Close( () =>
			              {	onCoinStoreClosed();
			});
		}
		#endregion
		
		#region Event Handler
		
		private void ChangeState(TABState newState)
		{
			// Selecting the tab already shown does nothing, so the component lookup reruns only on
			// a real change.
			if(newState != currentStoreTabState)
			{
				switch(newState)
				{
				case TABState.ONECLICK:
					OneClickOffers.SetActive(true);
					HorizontalOffers.SetActive (false);
					// The interface is fetched by type, so whichever component on the tab object
					// implements ICoinStoreScreen becomes the active store.
					activeCoinStore = (ICoinStoreScreen)OneClickOffers.GetComponent(typeof (ICoinStoreScreen));
					break;
				case TABState.HORIZONTAL:
					HorizontalOffers.SetActive(true);
					OneClickOffers.SetActive (false);
					activeCoinStore = 	(ICoinStoreScreen)HorizontalOffers.GetComponent(typeof(ICoinStoreScreen));
					break;
				}
				currentStoreTabState = newState;
			}
		}
		
		private void HorizontalOfferStoreUIItem_OnClick ()
		{	
			ChangeState(TABState.HORIZONTAL);
		}
		
		private void OneClickTabUIItem_OnClick ()
		{
			
			ChangeState(TABState.ONECLICK);
			
		}
		
		private void HorizontalOffersStorePurchase(CoinPackData packData, string reciept)
		{
			onStorePurchase(packData, reciept);
		}
		
		private void OnClickOffersStorePurchase(CoinPackData packData, string reciept)
		{
			onStorePurchase(packData, reciept);
		}
		#endregion
		
		#region Coin Store Interface
		public CoinStoreType type
		{
			get
			{
				// Fixed value; the tabs' own types are not exposed through this object.
				return (CoinStoreType.COMBINED_STORE);
			}
		}
		
		public  Vector3 PurchasedItemPosition
		{
			get
			{
				// Reads from the tab currently shown, so it reflects the last purchase made on
				// that tab.
				return (activeCoinStore.PurchasedItemPosition);
			}
		}
		
		public GameObject getCoinstoreScreenObject ()
		{
			return gameObject;
		}
		#endregion
	}
}
