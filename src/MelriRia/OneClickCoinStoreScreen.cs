/*
 * Builds the one-click coin store from a prefab and sells a pack on a single tap. Create loads and
 * parents the prefab, stores the resource tag, reads the coin packs and sets the two images;
 * Start, which Unity runs after Create returns, reads those packs to fill the buttons. A tap calls
 * BillingManager, and its callback plays a sound, records where the tapped button was and hands
 * the matching pack and receipt to onStorePurchase. Closing closes the Screen, then calls
 * onCoinStoreClosed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The one-click coin store that CoinStoreManager opens when the store type is one-click: a tap
	/// on a pack buys it, under the server's promoted-pack image and ad logo.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class OneClickCoinStoreScreen : MonoBehaviour, ICoinStoreScreen
	{
		public const string PREFAB_NAME = "OneClickCoinStore";

		public tk2dUIItem closeButton;
		public tk2dUIItem[] coinPackButtons;
		public SpriteRenderer promotedPackImage;
		public SpriteRenderer adLogo;

		private List<CoinPackData> coinPacks;
		private string resourceRequestTag;
		private Vector3 purchasedItemPosition;

		public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }

		public CoinStoreType type
		{
			get { return CoinStoreType.ONE_CLICK_COIN_STORE; }
		}

		public Vector3 PurchasedItemPosition
		{
			get { return purchasedItemPosition; }
		}

		public static ICoinStoreScreen Create(string resourceRequestTag, GameObject parent, Texture2D promotedPackTexture, Texture2D adLogoTexture)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, resourceRequestTag);
			GameObject storeObject = Object.Instantiate(prefab) as GameObject;
			storeObject.transform.parent = parent.transform;
			OneClickCoinStoreScreen store = storeObject.GetComponent<OneClickCoinStoreScreen>();
			// Kept so the purchase callback can load the click sound with the same tag.
			store.resourceRequestTag = resourceRequestTag;
			store.coinPacks = AppEnvironment.instance.getCoinPacks();
			setImage(store.promotedPackImage, promotedPackTexture);
			setImage(store.adLogo, adLogoTexture);
			return store;
		}

		/// <summary>
		/// One button per pack, as many as both have; each shows the pack's coins and price.
		/// </summary>
		void Start()
		{
			closeButton.OnClick += onClose;
			for (int i = 0; i < coinPacks.Count && i < coinPackButtons.Length; i++)
			{
				OneClickCoinPackButton packButton = coinPackButtons[i].GetComponent<OneClickCoinPackButton>();
				packButton.setCoinPackID(coinPacks[i].coinPackTag);
				packButton.setDisplay(Tools.getNumericFormatString(coinPacks[i].totalCoins));
				packButton.SetDollars(coinPacks[i].dollars);
				coinPackButtons[i].OnClickUIItem += onBuy;
			}
		}

		private void onBuy(tk2dUIItem sender)
		{
			string packId = sender.GetComponent<OneClickCoinPackButton>().coinPackID;
			// The analytics event below is sent as soon as Buy returns, not when the purchase
			// completes.
			BillingManager.sharedManager().Buy(packId, (purchasedItem, reciept) =>
			{
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CoinStoreManager.CLICK_OFFER_SFX_NAME, resourceRequestTag));
				// Set before onStorePurchase runs, so a handler reading PurchasedItemPosition gets
				// the tapped button's position.
				purchasedItemPosition = sender.transform.position;
				// The pack is matched on the purchased item's Id against coinPackTag; when no pack
				// matches, Find passes null.
				onStorePurchase(coinPacks.Find(pack => pack.coinPackTag == purchasedItem.Id), reciept);
			});
			AnalyticsManager.sharedManager().reportEvent("Coin Store- Purchase Pressed", new Dictionary<string, string> {
				{ "coinPackTag", packId },
				{ "purchaseAnalyticsLocation", AnalyticsManager.PURCHASE_ANALYTICS_LOCATION_ONE_CLICK_COIN_STORE }
			});
		}

		private void onClose()
		{
			GetComponent<Screen>().Close();
			onCoinStoreClosed();
		}

		void OnDestroy()
		{
			// Once the object is destroyed, the store can no longer call a stale close handler.
			onCoinStoreClosed = null;
		}

		public GameObject getCoinstoreScreenObject()
		{
			return gameObject;
		}

		private static void setImage(SpriteRenderer renderer, Texture2D texture)
		{
			// With no texture, the prefab's own sprite stays in place.
			if (texture != null)
			{
				renderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
		}
	}
}
