/*
 * Closes its Screen when the close button, hooked in Start, is clicked.
 */
using UnityEngine;

namespace MelriRia {
	[RequireComponent(typeof(Screen))]
	public class Popup : MonoBehaviour {

		public tk2dUIItem closeButton;

		private Screen m_screenComponent;

		void Start() {
			m_screenComponent = GetComponent<Screen>();
			closeButton.OnClick += onClose;
		}

		void onClose() {
			m_screenComponent.Close();
		}

		void Update () {
		}
	}
}
