/*
 * Runs the game's own ads and promotions from server replies. LoadAdUrl and LoadShouldDisplayAds
 * each count themselves in adRepliesAwaited, and an interstitial asked for during that wait is
 * parked and replayed by adReplyArrived once both replies have come. Whether ads may show depends
 * on the server's display flag and the transition counter kept by startTransition and
 * endTransition. Images come from CachingManager, and the results go out through the public Action
 * fields that the screens assign. Promotions are fetched per placement, and only the first one of
 * a known type is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The game's own ads and promotions: the network interstitial, the daily sale promo, the
	/// server's promotions and the "more games" tiles, each asked for at a placement. No ad
	/// network is linked, and nothing is shown while a stage transition runs or the server says not
	/// to show ads.
	/// </summary>
	public class AdManager : MonoBehaviour
	{
		/// <summary>
		/// Placement names that callers pass in; the string reaches the server as showPromotion's
		/// placement field and is put in the InterstitialData of a shown interstitial.
		/// </summary>
		public const string OPENED_LOBBY_PLACEMENT = "opened_lobby";
		public const string STARTED_DOWNLOADING_MACHINE_PLACEMENT = "started_downloading_machine";
		public const string ENTER_MACHINE_PLACEMENT = "enter_machine";
		public const string ENTER_MACHINE_SLIDER_PLACEMENT = "enter_machine_slider";
		public const string EXIT_MACHINE_PLACEMENT = "exit_machine";
		public const string LEVEL_UP_PALCEMENT = "level_up";
		public const string BIG_WIN_PLACEMENT = "big_win";
		public const string MEGA_WIN_PLACEMENT = "mega_win";
		public const string ULTRA_WIN_PLACEMENT = "ultra_win";
		public const string JACKPOT_WIN_PLACEMENT = "jackpot_win";
		public const string COIN_STORE_PLACEMENT = "coin_store";
		public const string STORE_CLOSED_PLACEMENT = "store_closed";
		public const string STORE_CLOSED_WITHOUT_BUYING_PLACEMENT = "store_closed_without_buying";
		public const string PURCHASE_SUCCESS_PLACEMENT = "purchase_success";
		public const string PURCHASE_CANCELLED_PLACEMENT = "purchase_cancelled";
		public const string LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT = "last_spin_before_no_more_coins";

		/// <summary>
		/// Routes sent through Reporter's standard server request.
		/// </summary>
		private const string AD_URL_ROUTE = "ads/url";
		private const string SHOULD_DISPLAY_ADS_ROUTE = "ads/should_display";
		private const string MORE_GAMES_ROUTE = "ads/moregames";
		private const string PROMOTIONS_ROUTE = "promotions";

		private static AdManager _instance;

		public Action onInterstitialShow;
		public Action onInterstitialClosed;
		/// <summary>
		/// Unless a screen assigns this, ShowInterstitial returns without loading anything.
		/// </summary>
		public Action<Texture2D, InterstitialData> onShowNetworkInterstital;
		public Action<Texture2D> onSalePromoDisplay;
		public Action<IPromotionData, string> onShowPromotion;

		private Player player;
		private string adUrl = string.Empty;
		private bool shouldDisplayAds;
		/// <summary>
		/// Count of transitions that have started and not ended; any value above zero blocks
		/// interstitials, the sale promo and promotions.
		/// </summary>
		private int transitions;
		/// <summary>
		/// Ad address and display-flag requests still in flight; each Load call adds one and each
		/// reply, success or failure, takes one off in adReplyArrived.
		/// </summary>
		private int adRepliesAwaited;
		/// <summary>
		/// Only the latest parked placement is kept, so a second request during the wait replaces
		/// the first.
		/// </summary>
		private string awaitedInterstitialPlacement;
		private bool slidingOffersPaused;
		private string salePromoImageURL = string.Empty;
		private string moreGamesBackgroundUrl = string.Empty;
		private readonly List<MoreGamesTileData> moreGamesTiles = new List<MoreGamesTileData>();

		/// <summary>
		/// Set by OnDestroy and cleared when the instance getter builds a new object.
		/// </summary>
		public static bool wasDestroyed { get; private set; }

		public static AdManager instance
		{
			get
			{
				// Unity's == null is also true for a destroyed component, so a destroyed manager
				// is replaced by a fresh one on the next access.
				if (_instance == null)
				{
					_instance = new GameObject("AdManager").AddComponent<AdManager>();
					wasDestroyed = false;
				}
				return _instance;
			}
		}

		private void OnDestroy()
		{
			wasDestroyed = true;
		}

		public void setPlayer(Player player)
		{
			this.player = player;
		}

		public void LoadAdUrl(Player player)
		{
			// Counted before sending, so a ShowInterstitial that comes before the reply sees the
			// wait and parks its placement.
			adRepliesAwaited++;
			Reporter.getStandardServerRequest(player).sendRequest(AD_URL_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				// A reply without a string url keeps the previous address.
				if (json.hasFieldOfType("url", JSONObject.Type.STRING))
				{
					adUrl = json.GetField("url").str;
				}
				adReplyArrived();
			}, delegate (ServerResponse response) {
				// A failed request clears the address, so no interstitial can load until a later
				// success.
				adUrl = string.Empty;
				adReplyArrived();
			});
		}

		public void LoadShouldDisplayAds(Player player)
		{
			adRepliesAwaited++;
			Reporter.getStandardServerRequest(player).sendRequest(SHOULD_DISPLAY_ADS_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				// A missing or non-boolean field counts as "don't display".
				shouldDisplayAds = json.hasFieldOfType("display", JSONObject.Type.BOOL) && json.GetField("display").b;
				adReplyArrived();
			}, delegate (ServerResponse response) {
				shouldDisplayAds = false;
				adReplyArrived();
			});
		}

		/// <summary>
		/// An interstitial asked for before the ad address and the display flag came (the launch's)
		/// is shown once both have.
		/// </summary>
		private void adReplyArrived()
		{
			adRepliesAwaited--;
			// Example: both loads start, so the count is 2; the first reply brings it to 1 and
			// nothing happens; the second brings it to 0 and replays the parked placement.
			string placement = awaitedInterstitialPlacement;
			if (adRepliesAwaited == 0 && placement != null)
			{
				awaitedInterstitialPlacement = null;
				// Passes true because only requests that allowed the network were parked.
				ShowInterstitial(placement, true);
			}
		}

		public void preFetchMoreGames(Player player)
		{
			Reporter.getStandardServerRequest(player).sendRequest(MORE_GAMES_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				// Cleared first, so a later fetch replaces the tiles instead of adding to them; a
				// failed fetch has no handler and keeps the old tiles.
				moreGamesTiles.Clear();
				moreGamesBackgroundUrl = json.hasFieldOfType("background", JSONObject.Type.STRING) ? json.GetField("background").str : string.Empty;
				if (json.hasFieldOfType("games", JSONObject.Type.ARRAY))
				{
					foreach (JSONObject game in json.GetField("games").list)
					{
						moreGamesTiles.Add(new MoreGamesTileData(game));
					}
				}
			}, null);
		}

		public List<MoreGamesTileData> getMoreGamesTilesList()
		{
			// Returns the live list, which a later preFetchMoreGames clears and refills.
			return moreGamesTiles;
		}

		/// <summary>
		/// Hands the more-games screen its background and the tiles' images once they have loaded.
		/// </summary>
		public void showMoreGames(Action<Texture2D, List<Texture2D>> onLoaded)
		{
			// With no tiles, onLoaded is never called.
			if (moreGamesTiles.Count == 0)
			{
				return;
			}
			List<string> urls = moreGamesTiles.ConvertAll(tile => tile.imageUrl);
			// The background goes first, so tile i's texture is request i+1; with 3 tiles, 4
			// addresses load and requests 1 to 3 become the tile textures.
			urls.Insert(0, moreGamesBackgroundUrl);
			CachingManager.instance.LoadImagesFromCacheOrWeb(urls.ToArray(), this, delegate (CachingManager.TextureRequest[] requests, object sender) {
				List<Texture2D> textures = new List<Texture2D>();
				for (int i = 1; i < requests.Length; i++)
				{
					textures.Add(requests[i].texture);
				}
				onLoaded(requests[0].texture, textures);
			}, ignoreFailure);
		}

		/// <summary>
		/// Failures are dropped, so the success callback simply never runs.
		/// </summary>
		private static void ignoreFailure(object sender)
		{
		}

		/// <summary>
		/// Shows the network interstitial of the ad feed, when ads may be shown now.
		/// </summary>
		public void ShowInterstitial(string placement, bool isNetworkAllowed)
		{
			// Only network-allowed requests wait; the others would be refused just below anyway.
			if (adRepliesAwaited > 0 && isNetworkAllowed)
			{
				awaitedInterstitialPlacement = placement;
				return;
			}
			if (!canShowAds() || !isNetworkAllowed || string.IsNullOrEmpty(adUrl) || onShowNetworkInterstital == null)
			{
				return;
			}
			CachingManager.instance.LoadImageFromCacheOrWeb(adUrl, this, delegate (Texture2D texture, object sender) {
				// Checked again after the image load, because a transition may have started or the
				// handler may have been removed while it loaded.
				if (canShowAds() && onShowNetworkInterstital != null)
				{
					onShowNetworkInterstital(texture, new InterstitialData { placement = placement });
				}
			}, ignoreFailure);
		}

		/// <summary>
		/// Asks the server for the promotions of the placement and shows the first that loads.
		/// </summary>
		public void showPromotion(string placement)
		{
			// A paused sliding-offer state or an unset player stops the request; transitions are
			// checked again when the promotion has loaded.
			if (transitions > 0 || slidingOffersPaused || player == null)
			{
				return;
			}
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.addField("placement", placement);
			request.sendRequest(PROMOTIONS_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				if (!json.hasFieldOfType("promotions", JSONObject.Type.ARRAY))
				{
					return;
				}
				foreach (JSONObject promotion in json.GetField("promotions").list)
				{
					// Entries whose type matches no kind are skipped; the first match is loaded
					// and the loop returns, so at most one promotion comes from each call.
					IPromotionData data = createPromotionData(promotion.hasFieldOfType("type", JSONObject.Type.STRING) ? promotion.GetField("type").str : null);
					if (data != null)
					{
						// A promotion that fails to load is dropped without trying the next one.
						data.loadData(promotion, placement, onPromotionLoaded, delegate { });
						return;
					}
				}
			}, null);
		}

		private void onPromotionLoaded(IPromotionData data, string placement)
		{
			if (transitions == 0 && onShowPromotion != null)
			{
				onShowPromotion(data, placement);
			}
		}

		/// <summary>
		/// The promotion data of that type; each kind of promotion names its own type.
		/// </summary>
		private IPromotionData createPromotionData(string promotionType)
		{
			// Fresh instances on each call, so every promotion gets its own data object.
			IPromotionData[] kinds = { new EmailPromotionData(), new FacebookPromotionData(), new SinglePackDealData(), new SlidingOfferDealData() };
			return Array.Find(kinds, kind => kind.promotionType == promotionType);
		}

		public void setSalePromoImageURL(string url)
		{
			// A null address is kept as empty, which openSalePromo treats as no promo.
			salePromoImageURL = url ?? string.Empty;
		}

		/// <summary>
		/// Shows the daily sale promo once its image has loaded; there is none without an image.
		/// </summary>
		public void openSalePromo()
		{
			if (string.IsNullOrEmpty(salePromoImageURL) || !canShowAds())
			{
				return;
			}
			CachingManager.instance.LoadImageFromCacheOrWeb(salePromoImageURL, this, delegate (Texture2D texture, object sender) {
				if (onSalePromoDisplay != null)
				{
					onSalePromoDisplay(texture);
				}
			}, ignoreFailure);
		}

		public void startTransition()
		{
			transitions++;
		}

		public void endTransition()
		{
			// Clamped, so an extra endTransition leaves 0 instead of going negative and blocking
			// ads.
			transitions = Math.Max(0, transitions - 1);
		}

		public void PauseShowingSlidingOffers()
		{
			// Only showPromotion reads this flag.
			slidingOffersPaused = true;
		}

		public void ContinueShowingSlidingOffers()
		{
			slidingOffersPaused = false;
		}

		private bool canShowAds()
		{
			// Both the server's flag and the absence of a running transition are needed.
			return shouldDisplayAds && transitions == 0;
		}
	}
}
