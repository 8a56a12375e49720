/*
 * Runs an email-for-reward promotion. Construct stores the reward amounts, sale id, player and
 * background image. The submit button checks the typed address locally and then posts it to the
 * server, and the reply decides whether the reward callback runs, an alert appears or the user may
 * type again. The sibling Screen component drives closing and raises the slide-in event this class
 * listens for, and doNotCloseScreen is shared between the click handler and the server callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

namespace MelriRia
{
[RequireComponent(typeof(Screen))]
public class EmailPromotionScreen : MonoBehaviour, IPromotionScreen {
	public const string PROMOTION_TYPE = PromotionManager.EMAIL_PROMOTION;
	public string resourceTag = "art/promotions";
	private Screen screen;
	public GameObject backgroundObject;
	public tk2dUIItem submitButton;
	public tk2dUIItem closeButton;
	public tk2dUITextInput textinputEmail;
	public GameObject emailInsturctions;
	public GameObject emailMessage;
	public GameObject graphicsLayer;
	/// <summary>
	/// Runs only after the server accepts the email.
	/// </summary>
	public Action<long,long> onSubmittedEmail; // Chips and Gold
	private long coins;
	private long gold;
	private string saleId;
	private bool doNotCloseScreen;
	private bool isClosing;
	private IPlayer player;
	private Vector3 StartLocation;
	
	void Start () {
		screen = GetComponent<Screen>();
		screen.onFinishSlideIn += onFinishSlideInSetLocation;

		submitButton.OnClick += OnSubmit;
		closeButton.OnClick += Close;
	}
	
	void onFinishSlideInSetLocation ()
	{
		// Once the slide-in ends, Update pins graphicsLayer to the position recorded here on every
		// frame.
		isClosing = true;
		StartLocation = graphicsLayer.transform.position;
	}
	
	public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player = null)
	{
		// The cast throws InvalidCastException for any other promotion data type, so callers must
		// pass the email variant.
		EmailPromotionData videoPromotionData = (EmailPromotionData)promotionData;
		this.coins = videoPromotionData.coins;
		this.gold = videoPromotionData.Premiumcoins;
		this.saleId = videoPromotionData.saleId;
		
		this.player = player;
		
		SpriteRenderer spriteRenderer = backgroundObject.GetComponent<SpriteRenderer> ();
		spriteRenderer.sprite = Sprite.Create ((Texture2D)backgroundImage, new Rect (0, 0, backgroundImage.width, backgroundImage.height), new Vector2 (0.5f, 0.5f));
	}
	
	/// <summary>
	/// doNotCloseScreen blocks a second submit while a request is in flight; a connection
	/// failure or an empty contact reply clears it.
	/// </summary>
	private void OnSubmit ()
	{
		if (!doNotCloseScreen) {
			// Input passes only if it is non-empty and the settings pattern matches somewhere in
			// it, ignoring case; otherwise the error message shows and the field is cleared.
			if (!string.Empty.Equals(textinputEmail.Text) && Regex.Match(textinputEmail.Text, SettingsController.sharedInstance().data.emailRxPattern,
	            RegexOptions.IgnoreCase).Success) {
				doNotCloseScreen = true;
				onSubmit(textinputEmail.Text);
			} else {
				emailMessage.SetActive(true);
				textinputEmail.Text = string.Empty;
			}
		} else {
			LogManager.sharedManager.LogWarnning("Already clicked enter for submit");
		}
	}
	
	private void onSubmit (string Email)
	{
		LoadingManager.sharedManager().startLoading(20.0f, "Submitting Email");
		
		Dictionary<string, string> additionalInfo = new Dictionary<string, string>() {
			{"email", Email}
		};
		ServerRequest serverRequest = Reporter.getStandardServerRequestWithParameters(player, additionalInfo);
		
		serverRequest.sendRequest("submitEmail", delegate (ServerResponse www) {

			// Missing flags stay false, and they are tested in the order valid, duplicate, empty
			// contact; for example validEmail false with duplicateEmail true shows the
			// already-redeemed alert and closes.
			JSONObject json = new JSONObject(www.text);
			bool validEmail = false;
			bool duplicateEmail = false;
			bool emptyContact = false;
			
			if (json["validEmail"] != null)
				validEmail = json["validEmail"].b;
			if (json["duplicateEmail"] != null)
				duplicateEmail = json["duplicateEmail"].b;
			if (json["emptyContact"] != null)
				emptyContact = json["emptyContact"].b;
			
			
			LogManager.sharedManager.Log("submitEmail user");
			LoadingManager.sharedManager ().stopLoading ();
			
			if (validEmail)
			{
				// Prefs are synced and the reward granted only when a listener exists, but the
				// screen closes either way.
				if(onSubmittedEmail != null)	
				{
					AppEnvironment.instance.syncPlayerPrefs();					
					onSubmittedEmail(coins,gold);					
				}
				screen.Close();
				
			} else if (duplicateEmail) {
				DialogManager.sharedManager().displayAlert("Promotion Error", "The submited email was already redeemed!", "button_ok", resourceTag);
				screen.Close();	
			} else if(emptyContact){
				// Only this branch leaves the screen open, so the gate is cleared to allow another
				// submit.
				doNotCloseScreen = false;
				emailMessage.SetActive(true);
				textinputEmail.Text = string.Empty;
			} else {
				DialogManager.sharedManager().displayAlert("Promotion Error", "There was an error processing your submition, Please contact support if this error persists", "button_ok", resourceTag);
				screen.Close();	
			}
		}, delegate (ServerResponse www) {
			LoadingManager.sharedManager ().stopLoading ();
			doNotCloseScreen = false;
			LogManager.sharedManager.LogError("submitEmail failed: " + www.error);
			DialogManager.sharedManager().displayAlert("Connection Error", "Your email could not be submitted, please try again later", "button_ok", resourceTag);
			screen.Close();
		});
	}
	
    public void Close()
    {
        screen.Close();
    }
	
	private void Update() {
		
		if(isClosing)
		{
			// FIXES GO TWEEN BUG
			graphicsLayer.transform.position = StartLocation;
		}
		// Focusing the field hides both the instructions and any earlier error message.
		if (textinputEmail.IsFocus) {
			emailInsturctions.SetActive(false);
			emailMessage.SetActive(false);
		}
	}
}
}
