/*
 * Drives a tk2d sprite button that swaps images and plays a click sound, in one of two modes fixed
 * at Awake by isDebug. Normally the pressed image shows while the button is held down and the
 * ideal image shows on release, and both are ignored while the button is disabled. In debug mode
 * each click toggles between the two images and ignores the disabled flag.
 */
using UnityEngine;

namespace MelriRia {
	public class VideoPokerButtonController : MonoBehaviour {

        enum eButtonDebug { 
        
            PRESSED,
            IDEAL
        }
        tk2dSprite m_buttonImg;
        tk2dUIItem m_buttonController;

        public string idealImage; 
		public string pressedImage;
        public string disabledImage;

        public bool isDebug;
        eButtonDebug m_buttonState = eButtonDebug.IDEAL;

		public AudioClip m_clickSound;

		bool m_isDisabled;

		void Awake() {
			m_buttonImg = gameObject.GetComponent<tk2dSprite>();
			m_buttonController = gameObject.GetComponent<tk2dUIItem>();
			m_isDisabled = false;

            // This isDebug value decides which handlers OnDestroy removes, so it must be the same
            // when the object is destroyed.
            if (!isDebug) { 
			
                m_buttonController.OnDown += onButtonPressed;
                m_buttonController.OnUp += onButtonreleased;
            }

            else { 
            
                m_buttonController.OnClick += HandleOnClick;
            }
		}

        void OnDestroy()
        {
            if (!isDebug)
            {

                m_buttonController.OnDown -= onButtonPressed;
                m_buttonController.OnUp -= onButtonreleased;
            }

            else
            {

                m_buttonController.OnClick -= HandleOnClick;
            }
        }

        void HandleOnClick()
        {
            if (m_buttonState == eButtonDebug.IDEAL) { 
            
                bool toContinue = m_buttonImg.SetSprite(pressedImage);
                m_buttonState = eButtonDebug.PRESSED;
            }

            else if (m_buttonState == eButtonDebug.PRESSED)
            {
                bool toContinue = m_buttonImg.SetSprite(this.idealImage);
                m_buttonState = eButtonDebug.IDEAL;
            }

            if (m_clickSound != null) {
				SoundManager.sharedManager().playEffectAndDestroy(m_clickSound);
			}
        }

		void onButtonPressed() {
			if (!m_isDisabled) {
				bool toContinue = m_buttonImg.SetSprite(pressedImage);

				if (m_clickSound != null) {
					SoundManager.sharedManager().playEffectAndDestroy(m_clickSound);
				}
			}
		}

		void onButtonreleased() {
			if (!m_isDisabled) {
				bool toContinue = m_buttonImg.SetSprite(idealImage);
			}
		}

		/// <summary>
		/// Swaps to the disabled image, or back to the ideal one. Press and release handlers do
		/// nothing while the button is disabled, so the image stays put.
		/// </summary>
		public void setDisabled(bool toDisable) {
			m_isDisabled = toDisable;

			if (toDisable) {
				bool toContinue = m_buttonImg.SetSprite(disabledImage);
			}

			else {
				bool toContinue = m_buttonImg.SetSprite(idealImage);
			}
		}

		public bool isDisabled() {
			return m_isDisabled;
		}
	}
}
