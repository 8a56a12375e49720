using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AdManager
	{
		public const string BIG_WIN_PLACEMENT = "BIG_WIN_PLACEMENT";
		public const string COIN_STORE_PLACEMENT = "COIN_STORE_PLACEMENT";
		public const string ENTER_MACHINE_PLACEMENT = "ENTER_MACHINE_PLACEMENT";
		public const string ENTER_MACHINE_SLIDER_PLACEMENT = "ENTER_MACHINE_SLIDER_PLACEMENT";
		public const string EXIT_MACHINE_PLACEMENT = "EXIT_MACHINE_PLACEMENT";
		public const string JACKPOT_WIN_PLACEMENT = "JACKPOT_WIN_PLACEMENT";
		public const string LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT = "LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT";
		public const string LEVEL_UP_PALCEMENT = "LEVEL_UP_PALCEMENT";
		public const string MEGA_WIN_PLACEMENT = "MEGA_WIN_PLACEMENT";
		public const string OPENED_LOBBY_PLACEMENT = "OPENED_LOBBY_PLACEMENT";
		public const string PURCHASE_CANCELLED_PLACEMENT = "PURCHASE_CANCELLED_PLACEMENT";
		public const string PURCHASE_SUCCESS_PLACEMENT = "PURCHASE_SUCCESS_PLACEMENT";
		public const string STARTED_DOWNLOADING_MACHINE_PLACEMENT = "STARTED_DOWNLOADING_MACHINE_PLACEMENT";
		public const string STORE_CLOSED_PLACEMENT = "STORE_CLOSED_PLACEMENT";
		public const string STORE_CLOSED_WITHOUT_BUYING_PLACEMENT = "STORE_CLOSED_WITHOUT_BUYING_PLACEMENT";
		public const string ULTRA_WIN_PLACEMENT = "ULTRA_WIN_PLACEMENT";

		public static AdManager instance;
		public static bool wasDestroyed;

		public Action onInterstitialClosed;
		public Action onInterstitialShow;
		public Action<Texture2D> onSalePromoDisplay;
		public Action<Texture2D, InterstitialData> onShowNetworkInterstital;
		public Action<IPromotionData, string> onShowPromotion;

		public void ContinueShowingSlidingOffers() { throw new NotImplementedException(); }
		public void LoadAdUrl(Player player) { throw new NotImplementedException(); }
		public void LoadShouldDisplayAds(Player player) { throw new NotImplementedException(); }
		public void PauseShowingSlidingOffers() { throw new NotImplementedException(); }
		public void ShowInterstitial(string text, bool flag) { throw new NotImplementedException(); }
		public void endTransition() { throw new NotImplementedException(); }
		public List<MoreGamesTileData> getMoreGamesTilesList() { throw new NotImplementedException(); }
		public void openSalePromo() { throw new NotImplementedException(); }
		public void preFetchMoreGames(Player player) { throw new NotImplementedException(); }
		public void setPlayer(Player player) { throw new NotImplementedException(); }
		public void setSalePromoImageURL(string text) { throw new NotImplementedException(); }
		public void showMoreGames(Action<Texture2D, List<Texture2D>> callback) { throw new NotImplementedException(); }
		public void showPromotion(string text) { throw new NotImplementedException(); }
		public void startTransition() { throw new NotImplementedException(); }
	}
}
