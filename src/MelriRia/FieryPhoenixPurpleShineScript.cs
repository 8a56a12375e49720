/*
 * Tweens the attached tk2dSprite's alpha over 0.5 seconds, up to 0.75 on start and down to 0 on
 * end.
 */
using UnityEngine;

namespace MelriRia {
	public class FieryPhoenixPurpleShineScript : MonoBehaviour {
		public void endAnimation(){
			Go.addTween(this.gameObject.GetComponent<tk2dSprite>().Fade(0.5f, 0f));
		}

		public void startAnimation(){
			Go.addTween(this.gameObject.GetComponent<tk2dSprite>().Fade(0.5f, 0.75f));
		}
	}
}
