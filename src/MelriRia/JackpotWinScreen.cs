/*
 * Shows a jackpot win amount and swaps the spin sound for the jackpot sound. It closes on a click,
 * which is accepted only after five seconds, or by itself after ten seconds. Both paths run
 * onCloseButtonClick, which unhooks the button, resumes the spin sound and calls OnScreenClose
 * once the Screen has finished closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {

	[RequireComponent(typeof(Screen))]

	public class JackpotWinScreen : AbstractJackpotWinScreen {

		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLayer;

		private Screen m_screenComponent;
		/// <summary>
		/// Set by the first close so that the ten-second timer does not close the screen a second
		/// time.
		/// </summary>
		private bool hasClicked;

		void OnDestroy(){

			m_CloseButton = null;
			m_WinAmountLayer = null;
			m_screenComponent = null;
		}

		new void Start() {

			m_screenComponent = GetComponent<Screen>();
			m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount);

			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(Constants.RESOURCES_AUDIO_GAME_JACKPOT_SOUND,resourceRequestTag));

			//this must in an IEnumerator to prevent "Double Registration" exceptions
			Coroutine cr = StartCoroutine(registerCloseButton());

			//setup auto-closing
			StartCoroutine(scheduleAutomaticClose());
		}
	
		/// <summary>
		/// Setting the amount also refreshes the label, so m_WinAmountLayer must be assigned first.
		/// </summary>
		public long WinAmount {

			set { 
				winAmount = value;
				m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount);
			}

			get { return winAmount; }
		}

		void onCloseButtonClick(){
			hasClicked = true;
			m_CloseButton.OnClick -= onCloseButtonClick;
			m_screenComponent.Close(() => { 
				SoundManager.sharedManager().playSpinSound();
				OnScreenClose(); 
			});
		}

		IEnumerator registerCloseButton() {
			yield return new WaitForSeconds(5f);
			m_CloseButton.OnClick += onCloseButtonClick;
		}

		IEnumerator scheduleAutomaticClose() {

			yield return new WaitForSeconds(10f);
			if(!hasClicked) {
				onCloseButtonClick();
			}
		}

		void Update () {
		}
	}

}
