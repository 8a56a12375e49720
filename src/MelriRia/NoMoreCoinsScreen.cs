/*
 * Hooks a buy button that closes the Screen and then raises onBuyPressed; OnDestroy drops the
 * subscribers and references.
 */
using UnityEngine;

namespace MelriRia {
	[RequireComponent(typeof(Screen))]
	public class NoMoreCoinsScreen : MonoBehaviour {

		private Screen m_screenComponent;
		public delegate void buyPressed();
		public tk2dUIItem buyButton;
		public event buyPressed onBuyPressed;

		void OnDestroy() {
			onBuyPressed = null;
			buyButton = null;
			m_screenComponent = null;
		}

		void Start() {

			m_screenComponent = GetComponent<Screen>();
			buyButton.OnClick += onBuy;
		}

		void onBuy() {

			m_screenComponent.Close();
			onBuyPressed();
		}


		void Update () {
		}
	}

}
