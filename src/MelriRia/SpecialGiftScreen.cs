/*
 * Fetches, holds and displays a server-sent special gift. SpecialGiftService asks the server
 * through "specialgift" and builds a SpecialGift from the response.
 * SpecialGift.loadPromotionTexture then fetches the background and coin images through
 * CachingManager. SpecialGiftScreen.Show turns those textures into sprites and shows the message
 * and coin amount, so it should follow a successful texture load because it reads both textures
 * directly.
 */
using System;
using MelriRia;
using UnityEngine;

namespace MelriRia{
	[RequireComponent(typeof(Screen))]
	public class SpecialGiftScreen : MonoBehaviour
	{
		public GameObject background;
		private SpriteRenderer background_spriteRenderer;
		
		public GameObject coinGraphicsObject;
		private SpriteRenderer coinGraphicsObject_spriteRenderer;
		
		public GameObject closeButton;
		private Action OnClose;
		private Screen screen; 
		
		public GameObject messageTextObject;
		private ITextComponent messageTextObject_textComponent;
		
		public GameObject giftAmountTextObject;
		private ITextComponent giftAmountTextObject_textComponent;
		
		/// <summary>
		/// Caches child components and wires the close button once. Show depends on these
		/// references, so it cannot run before Awake.
		/// </summary>
		private void Awake()
		{		
			tk2dUIItem closeButtonTk2d = closeButton.GetComponent<tk2dUIItem>();
			closeButtonTk2d.OnClick += HandleOnClick;
			
			background_spriteRenderer = background.GetComponent<SpriteRenderer>();
			coinGraphicsObject_spriteRenderer = coinGraphicsObject.GetComponent<SpriteRenderer>();
			
			screen = GetComponent<Screen>();
			
			messageTextObject_textComponent = (ITextComponent) messageTextObject.GetComponent(typeof(ITextComponent));
			giftAmountTextObject_textComponent = (ITextComponent) giftAmountTextObject.GetComponent(typeof(ITextComponent));
		}
		
		private void HandleOnClick()
		{
			// OnClose runs from the Close completion callback, so the caller is told only after
			// the screen has finished closing.
			screen.Close( () => {
				if(OnClose != null)
				{
					OnClose();
				}
			});
		}
		
		public void Show(SpecialGift specialGift, Action onClose)
		{
			this.OnClose = onClose;
			
			Texture2D headerTexture = specialGift.singlePackTexture;
			// The pivot is centred at one pixel per world unit, so a 400×200 texture gives a
			// 400×200-unit sprite.
			background_spriteRenderer.sprite = Sprite.Create(
				headerTexture, 
				new Rect(0, 0, headerTexture.width, headerTexture.height), 
				new Vector2(0.5f, 0.5f), 
				1.0f);
			
			Texture2D coinGraphics = specialGift.coinGraphicsTexture;
			coinGraphicsObject_spriteRenderer.sprite = Sprite.Create(
				coinGraphics, 
				new Rect(0, 0, coinGraphics.width, coinGraphics.height), 
				new Vector2(0.5f, 0.5f), 
				1.0f);
				
			messageTextObject_textComponent.text = specialGift.Message;
			// Coins are formatted through Tools; premium coins and levels are not shown on this
			// screen.
			giftAmountTextObject_textComponent.text = Tools.getNumericFormatString(specialGift.Coins);
		}
	}
	
	public class SpecialGift {
		private int coins;
		private int premiumCoins;
		private int levels;
		
		private string message;
		private string graphicsURL;
		private string coinGraphicsURL;
		
		public Texture2D singlePackTexture;
		public Texture2D coinGraphicsTexture;
		
		public SpecialGift(int coins, int premiumCoins, int levels, string message, string graphics_url, string coingraphics_url) {
			
			coinGraphicsURL = coingraphics_url;
			this.graphicsURL = graphics_url;
			this.coins = coins;
			this.levels = levels;
			this.message = message;
			this.premiumCoins = premiumCoins;
		}
		
		/// <summary>
		/// Only the background is checked; this property does not require the coin image.
		/// </summary>
		public bool isReadyToDisplay {
			get {
				return (
					graphicsURL != null && 
					(CachingManager.instance.hasImageInCache(graphicsURL) || 
					singlePackTexture != null)
				);
			}
		}
		
		public int Coins {
			get { return coins; }
		}
		
		public int Levels {
			get { return levels; }
		}
		
		public int PremiumCoins {
			get { return premiumCoins; }
		}
		
		public string Message {
			get { return message; }
			set { message = value; }
		}
		
		//Loads the gift textures.
		public void loadPromotionTexture(Action onLoad, Action onLoadFailed) {
			// Returns at once only when both textures are already loaded; otherwise both are
			// requested again.
			if(singlePackTexture != null)
			{
				if(coinGraphicsTexture != null)
				{
					onLoad();
					return;
				}
			}
			
			// Only the background URL is required; an empty coin URL is still sent in the batch.
			if(string.IsNullOrEmpty(graphicsURL))
			{
				onLoadFailed();
			}
			else
			{
				CachingManager.instance.LoadImagesFromCacheOrWeb(new string[] { graphicsURL, coinGraphicsURL }, this, (CachingManager.TextureRequest[] textureRequests, object sender) =>
				{
					// Results are matched to fields by URL, so if both URLs are equal, both fields
					// get the same image. onLoad runs after the loop even when no result matched.
					foreach(CachingManager.TextureRequest textureRequest in textureRequests)
					{
						if(textureRequest.url == graphicsURL)
						{
							this.singlePackTexture = textureRequest.texture;
						} 
						
						if(textureRequest.url == coinGraphicsURL)
						{
							this.coinGraphicsTexture = textureRequest.texture;
						}
					}
					onLoad();
				}, (object sender) => 
				{
					onLoadFailed();
				});
			}
		}
	}
	
	public class SpecialGiftService {
		//if there is a special gift coming from the server, "activeGiftData"
		//will contain its packages and text.
		
		//if there is a special gift coming from the server, "hasSpecialGift" will be true
		//once the request has been fully resolved
		bool hasSpecialGift;
		
		/// <summary>
		/// Starts as an empty gift and is replaced only when the server reports an active gift, so
		/// it keeps the last gift after an inactive response.
		/// </summary>
		SpecialGift activeGiftData;

		public SpecialGiftService() {
			hasSpecialGift = false;
			activeGiftData = new SpecialGift(0, 0, 0, string.Empty, string.Empty, string.Empty);
		}
		
		public void checkForSpecialGift(Player player, Action onResponseFromServer) {
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(
				"specialgift",
				(ServerResponse www) =>
				{
					LogManager.sharedManager.Log("(checkForSpecialGift) server response:" + www.text);
					JSONObject json = new JSONObject(www.text);
					if(json)
					{
						JSONObject specialGiftCoins = json.GetField("coins");
						JSONObject specialGiftPremiumCoins = json.GetField("premium_coins");
						JSONObject levels = json.GetField("levels");
						JSONObject active = json.GetField("active");
						
						JSONObject backgroundImage_URL = json.GetField("background_image_url");
						JSONObject coinGraphicsImage_URL = json.GetField("coin_graphics_image_url");
						
						JSONObject specialGiftMessageObject = json.GetField("msg");
						
						// active must be present in the response; its bool decides between
						// building a new gift and clearing the flag.
						if(active.b)
						{
							//have special gift.
							LogManager.sharedManager.Log("SERVER has gift!");
							
							int specialGiftCoinsNumber = 0;
							int premiumSpecialGiftCoinsNumber = 0;
							int specialGiftLevelNumber = 0;
							string graphicsURL = string.Empty;
							string coinGraphicsURL = string.Empty;
							
							if(specialGiftCoins)
							{
								// Counts are read from string fields and parsed with int.Parse,
								// which throws on non-numeric text; "5000" gives 5000. A missing
								// field leaves its count at 0.
								specialGiftCoinsNumber = Mathf.RoundToInt(int.Parse(specialGiftCoins.str));
								Debug.Log(string.Format("SERVER gift regular coins: {0}N", specialGiftCoinsNumber));
							}
							
							if(levels)
							{
								specialGiftLevelNumber = Mathf.RoundToInt(int.Parse(levels.str));
								Debug.Log(string.Format("SERVER gift levels: {0}VL", specialGiftLevelNumber));
							}
							
							if(specialGiftPremiumCoins)
							{
								premiumSpecialGiftCoinsNumber = Mathf.RoundToInt(int.Parse(specialGiftPremiumCoins.str));
								Debug.Log(string.Format("SERVER gift premium coins: {0}HVGC", premiumSpecialGiftCoinsNumber));
							}
							
							if(backgroundImage_URL)
							{
								graphicsURL = backgroundImage_URL.str;
							}
							
							if(coinGraphicsImage_URL)
							{
								coinGraphicsURL = coinGraphicsImage_URL.str;
							}
							
							// A missing background URL stays empty, which makes
							// loadPromotionTexture report failure later.
							string specialGiftMessage = specialGiftMessageObject.str;
							
							this.activeGiftData = new SpecialGift(specialGiftCoinsNumber, premiumSpecialGiftCoinsNumber, specialGiftLevelNumber, specialGiftMessage, graphicsURL, coinGraphicsURL);
							this.hasSpecialGift = true;
						} else {
							//does not have special gift.
							this.hasSpecialGift = false;
						}
						
						// Called after either outcome, but only when the response parses as JSON.
						if(onResponseFromServer != null)
							onResponseFromServer();
						
					}
				}
			);
		}
		
		public bool HasSpecialGift () {
			return this.hasSpecialGift;
		}
		
		public SpecialGift GetSpecialGift() {
			return activeGiftData;
		}
	}	
}
