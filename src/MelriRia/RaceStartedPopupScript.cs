/*
 * Runs the race-started popup, which shows a description and offers a Facebook login before
 * racing. A player who is already logged in gets an OK button that only closes the popup.
 * Otherwise OK starts a login and closes the popup once the login succeeds or fails.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;
using TMPro;

namespace MelriRia {
	public class RaceStartedPopupScript : MonoBehaviour {

		private const string DESCRIPTION_START = "YOU'VE JOINED THE RACE, ";

		private const string CONNECT_BUTTON_SPRITE = "bt_start-racing_static";

		private Screen screen;

		public TextMeshPro raceDescription;

		private IPlayer m_Player;


		public tk2dUIItem m_CloseButton;
		public tk2dUIItem m_OkButton;
		void Awake() {
			m_CloseButton.OnClick += onCloseButtonClick;
			m_OkButton.OnClick += onConnectAndRace;

			// Logged-in players see a different OK sprite, because the button will not ask them to
			// log in.
			if (FacebookManager.instance.isLoggedIn()) {
				m_OkButton.GetComponentInChildren<tk2dSprite>().SetSprite("bt_lets-race_static");
			}
		}
		// Use this for initialization
		void Start () {
			screen = GetComponent<Screen>();
		}
		
		/// <summary>
		/// Unsubscribing both handlers before Close keeps a second tap from closing the screen
		/// twice.
		/// </summary>
		private void onCloseButtonClick() {
			m_CloseButton.OnClick -= onCloseButtonClick;
			m_OkButton.OnClick -= onConnectAndRace;
			screen.Close();
		}

		private void onConnectAndRace () {
			if (FacebookManager.instance.isLoggedIn()) {
				onCloseButtonClick();
			} else {
				List<string> permissions = new List<string>();
				permissions.Add("public_profile");
				// setPlayer must have been called first, because m_Player is cast to IFacebookData
				// here.
				FacebookManager.instance.login((IFacebookData)this.m_Player, permissions, () => {
					onFacebookConnectSuccess();
					onCloseButtonClick();
				}, () => {
					onCloseButtonClick();
				});
			}
		}

		public void setDescriptionText(string description) {
			// For example, "FIRST PRIZE AWAITS" becomes "YOU'VE JOINED THE RACE, FIRST PRIZE
			// AWAITS".
			raceDescription.text = DESCRIPTION_START + description;
		}

		public void setPlayer(IPlayer player) {
			this.m_Player = player;
		}

		private void onFacebookConnectSuccess() {
			AppEnvironment.instance.syncPlayerPrefs();
			FacebookManager.instance.reportFBLogin(m_Player);
			FacebookManager.instance.getFacebookDetails(m_Player, null);
		}
	}

}
