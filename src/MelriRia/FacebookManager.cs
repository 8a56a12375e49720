/*
 * Wraps the Facebook Unity SDK for login, logout, app requests and a friends lookup, and defines
 * the Facebook-connect promotion. FacebookManager lives on a GameObject created on first access.
 * init must run before login, and login stores the caller's data and callbacks for loginCallBack
 * to use when the SDK answers. FacebookPromotionData reads a server promotion object, then loads
 * its image through CachingManager and reports success only once the texture has arrived.
 */
using System;
using System.Collections.Generic;

using Facebook.Unity;
using UnityEngine;

using MelriRia;

namespace MelriRia {
	public class FacebookManager : MonoBehaviour  {
		private static FacebookManager m_instance;
		private Action fbLoginSuccessAction;
		private Action fbLoginFailureAction;
		private IFacebookData facebookData;
		
		public Facebook.Unity.IResult fbResult;
		
		/// <summary>
		/// Creating the component on first use means a MonoBehaviour exists even if none was placed
		/// in the scene.
		/// </summary>
		public static FacebookManager instance {
			get {
				if (m_instance == null) {
					m_instance = Create();
				}
				return m_instance;
			}
		}
		
		void Start(){
		}
		
		public void init() {
			// SetInit runs when the SDK is ready. OnHideUnity runs when the SDK shows or hides its
			// UI over the game and pauses or resumes the game to match.
			FB.Init(SetInit, OnHideUnity);
			Debug.Log("Facebook SDK initiated.");
		}
	
		private void SetInit() {
			enabled = true;
		}
		
		private void OnHideUnity (bool isGameShown) {
			if (!isGameShown) {
				PauseManager.sharedManager().Pause("Facebook UI");
			} else {
				PauseManager.sharedManager().UnPause("Facebook UI");
			}
		}
		
		
		public void login (IFacebookData facebookData, Action onSuccess = null, Action onFaliure = null) {
			login(facebookData, null, onSuccess, onFaliure);
		}
		
		/// <summary>
		/// Only one login can be pending: a second call before the SDK answers replaces the stored
		/// data and callbacks. The shorter overload passes a null permission list.
		/// </summary>
		public void login (IFacebookData facebookData, List<string> premissions, Action onSuccess = null, Action onFaliure = null) {
			this.facebookData = facebookData;
			this.fbLoginSuccessAction = onSuccess;
			this.fbLoginFailureAction = onFaliure;
			FB.LogInWithReadPermissions(premissions, loginCallBack);
		}
		
		public bool isLoggedIn () {
			return FB.IsLoggedIn;
		}
		
		private void loginCallBack (Facebook.Unity.IResult result) {
			// Success is judged by FB.IsLoggedIn rather than by the result object. On success the
			// user id goes into facebookData and the result into fbResult before the success
			// callback runs.
			if (FB.IsLoggedIn) {
				Debug.Log(String.Format("Logged in: {0}", AccessToken.CurrentAccessToken.UserId));
				facebookData.setFacebookID(AccessToken.CurrentAccessToken.UserId);
				facebookData.setDidConnectToFB(true);
				fbResult = result;
				if(fbLoginSuccessAction != null)
				{
					this.fbLoginSuccessAction();
				}
			} else {
				Debug.Log("Not logged in");
				if(fbLoginFailureAction != null)
				{
					this.fbLoginFailureAction();
				}
			}
		}
		
		public void getFacebookDetails(IPlayer player, System.Action<String> OnRequestComplete = null)
		{
			// When the user is not logged in, only a warning is logged and OnRequestComplete is
			// never called.
			if (isLoggedIn()) {
				ServerRequest request = Reporter.getStandardServerRequest(player);
				request.addField("token", getAccessToken());
				request.sendRequest(
					"fbfriends",
					(ServerResponse www) =>
					{	
						LogManager.sharedManager.Log("(getFacebookDetails) server response:" + www.text);
						if(OnRequestComplete != null)
							OnRequestComplete(www.text);
					});
			} else {
				LogManager.sharedManager.LogWarnning("User is not logged in.");			
			}
		}
		
		public void sendAppRequests() {
			FB.AppRequest(
				"Hello Slots");
		}
		
		public void reportFBLogin(IPlayer player)
		{
			// The id may be the not-connected string when no login has supplied facebookData.
			Dictionary<string, string> fbEventParameters = new Dictionary<string, string>(){ {"FB_USER_ID", getFacebookId()} };
			MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("FBLogin", fbEventParameters);
		}
		
		public void logout(){
			FB.LogOut();                                                            
			Debug.Log("FB user logged out.");
		}
		
		public void reportFBLogout(IPlayer player)
		{
			MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("FBLogout");
		}
		
		public String getFacebookId() {
			// Only login sets facebookData, so before any login call this returns the
			// not-connected string.
			if (facebookData != null) {
				return facebookData.getFacebookID();
			} else {
				return FacebookData.NOT_CONNECTED_STRING;
			}
		}
		
		private static FacebookManager Create () {
			var go = new GameObject("FacebookManager");
			var instance = go.AddComponent<FacebookManager>();
			return instance;
		}
		
		private String getAccessToken () {
			// Reads the SDK's current token. In this class it is reached only after isLoggedIn has
			// returned true.
			return AccessToken.CurrentAccessToken.TokenString;
		}
	}

	public class FacebookPromotionData : IPromotionData {
		public Texture2D faebookConnectionTexture;
		string promoImageURL = null;

		private String m_promotionType = "facebook";

		public String m_prefabName = "FacebookPromotionScreen";
		public String m_promotionName = "Facebook Connection Promotion";
		private bool m_showCloseButton;
		
		public FacebookPromotionData () {
			showCloseButton = true;
		}
		
		public long coins;	
		
		private long premiumCoins;
		public long Premiumcoins{
			set { premiumCoins = value; }
			get { return premiumCoins; }
		}
		
		public bool isReadyToDisplay {
			get {
				// Ready only when an image URL is known and the image is either cached or already
				// held here.
				return (promoImageURL != null && (CachingManager.instance.hasImageInCache(promoImageURL) || faebookConnectionTexture != null));
			}
		}

		public string[] visualIndicationTags {
			get { return null; }
		}
		
		public string promotionType {
			get { return m_promotionType; }
		}
			
		public string prefabName {
			get { return m_prefabName; }
		}

		public string promotionName {
			get { return m_promotionName; }
		}
		
		public bool showCloseButton {
			get { return m_showCloseButton; }
			private set { m_showCloseButton = value; }
		}
		
		//Loads the connection texture.
		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed) {
			// When the promotion is not ready, neither callback is invoked; only an error is
			// logged.
			if (isReadyToDisplay) {
				if (faebookConnectionTexture != null) {
					onLoad(faebookConnectionTexture);
				} else {
					CachingManager.instance.LoadImageFromCacheOrWeb(promoImageURL, this, (Texture2D texture, object sender) => 
					{
						onLoad(texture);
					}, (object sender) => 
					{
						onLoadFailed();
					});
				}
			} else {
				LogManager.sharedManager.LogError("Cannot load facebook promotion texture if the promotion is not ready to display!");
			}
		}
		
		//Loads the promotion data.
		public void loadData (JSONObject data, string placement, Action<IPromotionData, string>onSuccess, Action onFailure) {
			bool success = true;
			if (data) {
				// needs_connection defaults to false. When it is false or absent, nothing is
				// loaded and neither onSuccess nor onFailure is called.
				bool needsConnection = false;
				if(data.hasFieldOfType("needs_connection", JSONObject.Type.BOOL))
				{
					JSONObject j_needsConnecting = data.GetField("needs_connection");
					needsConnection = j_needsConnecting.b;
				}
				
				if(needsConnection)
				{
					if(data.hasFieldOfType("reward", JSONObject.Type.OBJECT))
					{
						// The reward is read only when an image string is also present. A missing
						// coins or premium_coins marks the load unsuccessful but does not stop it.
						if(data.hasFieldOfType("image", JSONObject.Type.STRING))
						{
							JSONObject reward = data.GetField("reward");
							if(reward.hasFieldOfType("coins", JSONObject.Type.NUMBER))
							{
								this.coins = (int)reward.GetField("coins").n;
							}
							else
							{
								MelriRia.LogManager.instance.LogError("Reward was present but \"coins\" was not of type number!");
								success = false;
							}
							
							if(reward.hasFieldOfType("premium_coins", JSONObject.Type.NUMBER))
							{
								this.Premiumcoins = (int)reward.GetField("premium_coins").n;
							}
							else
							{
								MelriRia.LogManager.instance.LogError("Reward was present but \"premium_coins\" was not of type number!");
								success = false;
							}
						}
					}
					
					if(data.hasFieldOfType("showCloseButton", JSONObject.Type.BOOL))
					{
						this.showCloseButton = data.GetField("showCloseButton").b;
					}
					
					// image must be a string here; otherwise the promotion cannot be shown.
					if(!data.hasFieldOfType("image", JSONObject.Type.STRING))
					{
						MelriRia.LogManager.instance.LogError("Promotion requires \"image\" of type string!");
						if(onFailure != null)
						{
							onFailure();
						}
						return;
					}
					JSONObject imageObject = data.GetField("image");
					promoImageURL = imageObject.str;	
					
					// Once the image URL is found, success is set back to true, so earlier reward
					// errors do not change the final log.
					success = true;
					
					CachingManager.instance.LoadImageFromCacheOrWeb(promoImageURL, this, (Texture2D texture, object sender)=>
					{ 
						// CachingManager callbacks carry the requesting object. Results for
						// another sender are ignored, so each promotion instance reacts only to
						// its own image.
						if(sender == this)
						{
							faebookConnectionTexture = texture;
							
							if(onSuccess != null) 
								onSuccess((FacebookPromotionData) sender, placement);
						}
					}, sender =>
					{
						if(sender == this)
						{
							LogManager.sharedManager.LogError("Unable to load facebook connection graphics");
							//We do not want to show this promotion if an error was encountered.
							if(onFailure != null)
							{
								onFailure();
							}
						}
					});
				}
			}
			// This log reflects only the synchronous parsing. The image load may still fail later
			// and call onFailure.
			if(success) LogManager.instance.Log("loadData() completed successfully!");
		}

	}
}
