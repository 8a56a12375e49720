/*
 * Swaps the screen and reels backgrounds for free spins and adds a three-second shake of this
 * transform plus a lightning effect object. Awake keeps the original sprites of the two
 * ScreenBackground(Clone) children. RestoreBackground puts those sprites back and hides the
 * lightning, while the shake is left to finish on its own.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
	public class WizardFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
	{
		public Sprite backgroundImageToPut;
		private Sprite backgroundImageThatWasThere;
		private SpriteRenderer backgroundRendered;

		public Sprite reelsBackgroundToPut;
		private Sprite reelsBackgroundThatWasThere;
		private SpriteRenderer reelsBackgroundRenderer;

		public GameObject menuToHideOnTransition;
		public GameObject lightningEffectObject;
		// Use this for initialization
		void Awake()
		{
			this.backgroundRendered = this.transform.FindChild("ScreenBackground(Clone)").GetComponent<SpriteRenderer>();
			this.backgroundImageThatWasThere = this.backgroundRendered.sprite;

			this.reelsBackgroundRenderer = this.transform.FindChild("ScreenBackground(Clone)2").GetComponent<SpriteRenderer>();
			this.reelsBackgroundThatWasThere = this.reelsBackgroundRenderer.sprite;
		}

		#region IBackgroundChanger implementation
		public void ChangeBackground()
		{
			this.backgroundRendered.sprite = this.backgroundImageToPut;
			this.reelsBackgroundRenderer.sprite = this.reelsBackgroundToPut;
			float seconds = 3;

			// Shakes for 3 seconds with a 10 by 10 magnitude added to the current position.
			GoTween tween = this.transform.shake(seconds, new Vector3(10f, 10f), GoShakeType.PositionAdditive);
			this.lightningEffectObject.SetActive(true);
			tween.play();

			// The coroutine only waits three seconds and then ends.
			Coroutine _coroutine = StartCoroutine (this.getMenuBackAfterTransition ());
		}

		public void RestoreBackground()
		{
			this.lightningEffectObject.SetActive(false);
			this.backgroundRendered.sprite = this.backgroundImageThatWasThere;
			this.reelsBackgroundRenderer.sprite = this.reelsBackgroundThatWasThere;
		}
		#endregion

		IEnumerator getMenuBackAfterTransition(){
			yield return new WaitForSeconds (3);
		}
	}
}
