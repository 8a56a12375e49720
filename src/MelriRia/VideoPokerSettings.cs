/*
 * Runs a settings screen that toggles mute and notifications, opens a support form, logs out of
 * Facebook and closes itself. A static Create loads a named prefab through the resource manager,
 * instantiates it, passes the resource tag, device id and player to Construct on whatever
 * ISettingsScreen component the prefab carries, and parents it under the given object. Awake runs
 * inside Instantiate, before Construct, so it only wires buttons and finds the notifications
 * helper. Start then sets both toggle icons from the mute setting and the player's notification
 * state.
 */
using System;
using MelriRia;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The required Screen is the component that onClose closes.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class VideoPokerSettings : MonoBehaviour,ISettingsScreen
	{

		public tk2dUIItem toggleMuteButton;
		public tk2dUIItem toggleNotificationsButton;
		public tk2dUIItem supportButton;
		public tk2dUIItem closeButton;
		public TextMeshPro versionText;
		public GameObject FBButtonObject;
		public Action OnClose;


		/// <summary>
		/// Passed to the notifications helper as the new state when the player switches
		/// notifications on or off.
		/// </summary>
		private const string NOTIFICATIONS_ENABLED = "enabled";
		private const string NOTIFICATIONS_DISABLED = "disabled";

		private OneSignalHelper m_oneSignalHelper;
		private Screen m_screen;
		private string m_resourceTag;
		private string m_deviceId;
		private IPlayer m_player;
		private Action m_onMoreCoins;
		private int m_counter;
		/////////////////////////////////////////
		///                                   ///
		/// ISettingsScreen Interface members ///
		///                                   ///
		/////////////////////////////////////////
		public void Construct(string resourceRequestTag, string device_id, IPlayer player, bool hasWhatsNewScreen = true)
		{
			// Only stores the three values; the optional flag has no effect here.
			m_deviceId = device_id;
			m_resourceTag = resourceRequestTag;
			m_player = player;
		}

		public Action onMoreCoins { get { return m_onMoreCoins; } set { m_onMoreCoins = value; } }

		/// <summary>
		/// Builds the in-game variant from the SettingsScreen prefab, while CreateLobbySettings
		/// uses SettingsScreenLobby.
		/// </summary>
		public static ISettingsScreen Create(string resourceRequestTag, string device_id,GameObject parent, IPlayer player)
		{
			return Create("SettingsScreen", resourceRequestTag, device_id, parent, player);
		}

		public static ISettingsScreen CreateLobbySettings(string resourceRequestTag, string device_id, GameObject parent, IPlayer player)
		{
			return Create("SettingsScreenLobby", resourceRequestTag, device_id, parent, player);
		}

		private static ISettingsScreen Create(string prefabName, string resourceRequestTag, string device_id,GameObject parent, IPlayer player)
		{
			GameObject go = ResourceManager.sharedManager.LoadPrefab(prefabName,resourceRequestTag);
			GameObject SettingsInstance = (GameObject)GameObject.Instantiate(go);
			// The component is looked up by interface, so any ISettingsScreen on the prefab works.
			// Construct runs before its Start, which is why Start can already read the player.
			ISettingsScreen settingsScreenComponent = (ISettingsScreen) SettingsInstance.GetComponent(typeof(ISettingsScreen));
			settingsScreenComponent.Construct(resourceRequestTag, device_id, player, true);
			// Assigning transform.parent keeps the world position, not the local one.
			SettingsInstance.transform.parent = parent.transform;
			return settingsScreenComponent;
		}

		/// <summary>
		/// Sets the same three fields as the four-argument overload.
		/// </summary>
		public void Construct(string resourceRequestTag, string device_id, IPlayer player)
		{
			m_deviceId = device_id;
			m_resourceTag = resourceRequestTag;
			m_player = player;
		}
		//////////////////////////////////////////////
		///                                        ///
		/// END OF - ISettingsScreen Interface     ///
		///                                        ///
		//////////////////////////////////////////////






		void Awake()
		{
			m_screen = GetComponent<Screen>();
			toggleMuteButton.OnClick += onMute;
			toggleNotificationsButton.OnClick += OnNotificationClick;
			supportButton.OnClick += OpenSupport;
			// The Facebook button is optional in the prefab and is only wired when assigned.
			if (FBButtonObject != null) FBButtonObject.GetComponent<tk2dUIItem>().OnClick += onFBButtonPress;
			closeButton.OnClick += onClose;
			versionText.text = "V" + GameConfig.data.APP_VERSION;
			// GameObject.Find returns null when no object has this name, so the scene must contain
			// it for Awake to finish.
			m_oneSignalHelper = GameObject.Find("NotificationsManager").GetComponent<OneSignalHelper>();
		}

		void Start()
		{
			setCorrectMuteImage();
			setCorrectNotificationImage();
		}

		private void onFBButtonPress()
		{
			FacebookManager.instance.logout();
		}

		private void onMute()
		{
			// The setting is toggled first and then read back, so the click sound plays only when
			// the new state is unmuted and muting stays silent.
			GameSettingsManager.sharedManager().toggleMute();
			if (!GameSettingsManager.sharedManager().getMuteSetting())
			{
				tk2dUIAudioManager.Instance.Play(toggleMuteButton.GetComponent<tk2dUISoundItem>().clickButtonSound);
			}
			setCorrectMuteImage();
		}

		private void OnNotificationClick()
		{
			// The branch uses the value read before the flip, so true here means the player has
			// just turned notifications off. The cast requires the player passed to Construct to
			// be a Player.
			bool notificationsEnabled = ((Player)m_player).getNotificationState();
			((Player)m_player).setNotificationState(!notificationsEnabled);
			// Turning off cancels the scheduled collection notifications and turning on sets them.
			if (notificationsEnabled)
			{
				m_oneSignalHelper.setNotificationState(NOTIFICATIONS_DISABLED);
				NotificationManager.CancelRegularCollectNotifications((Player)m_player);
			}
			else
			{
				m_oneSignalHelper.setNotificationState(NOTIFICATIONS_ENABLED);
				AppEnvironment.instance.setAllCollectionNotifications();
			}
			setCorrectNotificationImage();
		}

		private void setCorrectMuteImage()
		{
			// The first tk2dSprite under the button is the icon; muted shows BTN-Off and unmuted
			// BTN-On.
			tk2dSprite soundIcon = toggleMuteButton.GetComponentInChildren<tk2dSprite>();
			if (GameSettingsManager.sharedManager().getMuteSetting() == true)
			{
				soundIcon.spriteId = soundIcon.GetSpriteIdByName("BTN-Off");
			}
			else
			{

				soundIcon.spriteId = soundIcon.GetSpriteIdByName("BTN-On");
			}
		}

		private void setCorrectNotificationImage()
		{
			tk2dSprite notificationsIcon = toggleNotificationsButton.GetComponentInChildren<tk2dSprite>();
			// Unlike the mute icon, this follows the player's stored state: enabled shows BTN-On.
			if (((Player)m_player).getNotificationState() == true)
			{
				notificationsIcon.spriteId = notificationsIcon.GetSpriteIdByName("BTN-On");
			}
			else
			{
				notificationsIcon.spriteId = notificationsIcon.GetSpriteIdByName("BTN-Off");
			}
		}

		void OpenSupport()
		{
			// The support Screen
			GameObject go = ResourceManager.sharedManager.LoadPrefab("ContactUsScreen", m_resourceTag);
			GameObject supportForm = (GameObject)Instantiate(go);
			ContactUsScreen contactUsScreen = supportForm.GetComponent<ContactUsScreen>();
			// The form gets the same resource tag and the player's data, and one analytics event
			// is reported each time it opens.
			contactUsScreen.resourceTag = m_resourceTag;
			contactUsScreen.setSupportFormData(m_player);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("Contact Us");
			

		}

		void onPaytable()
		{
			// Loads the pay table prefab under the stored tag and reports one view event.
			GameObject go = ResourceManager.sharedManager.LoadPrefab("videoPokerPayTable", m_resourceTag);
			GameObject payTable = (GameObject)Instantiate(go);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("Paytable Viewed");
		}

		public void onClose()
		{
			// The screen is closed before OnClose runs, so listeners are called after the close
			// request.
			m_screen.Close();
			if (OnClose != null)
			{
				OnClose();
			}
		}

		void OnDestroy()
		{
			toggleMuteButton = null;
			supportButton = null;
			closeButton = null;
			FBButtonObject = null;
			OnClose = null;
			closeButton = null;
			if (FBButtonObject != null) FBButtonObject.GetComponent<tk2dUIItem>().OnClick -= onFBButtonPress;
		}

		/// <summary>
		/// Write-only alias that assigns the public OnClose field.
		/// </summary>
		public Action OnCloseAction { set { OnClose = value; } }

		// Update is called once per frame
		void Update()
		{
		
		}
	}
}
