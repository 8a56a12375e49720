/*
 * Animates one coin of a coin rain and reports its amount when it lands. The caller sets the
 * amount, colour, sound and size, then calls MoveTo. When the fall ends, the coin passes its
 * amount to onDisplayWin and swaps the sprite for a rising, fading "+amount" label. It then plays
 * its sound and destroys itself.
 */
using System;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	public class CoinRainCoin : MonoBehaviour
	{
		public ParticleSystem particles;
		public TextMeshPro textObject;
		public GameObject sprite;
		public Action<long> onDisplayWin;
		private long _amount;
		private AudioClip _audioClip;

		public bool shouldFallingCoinRotate = true;

		/// <summary>
		/// Hides the label and shows the sprite, so the amount appears only once the coin has
		/// landed.
		/// </summary>
		void Start()
		{
			textObject.gameObject.SetActive(false);
			sprite.SetActive(true);
		}

		public void SetAudioClip(AudioClip clip)
		{
			_audioClip = clip;
		}

		public void SetSpriteSize(float Size)
		{
			sprite.transform.localScale = Vector3.one * Size;
		}

		public void SetAmount(long amount, Color color)
		{
			_amount = amount;
			textObject.text = "+" + Tools.getNumericFormatString(amount);
			textObject.color = color;
		}

		public void MoveTo(Vector3 position)
		{
			GoTweenFlow flow = new GoTweenFlow();

			if (shouldFallingCoinRotate)
			{
				// Random.value lies in [0,1], so the target z angle falls between -180 and 180
				// degrees; for example, 0.25 gives 90.
				flow.insert(0, GoKitTweenExtensions.localRotationTo(sprite.transform, 1.5f, new Vector3(0, 0, 180 - (360 * UnityEngine.Random.value)), true));
			}
			// Both tweens are inserted at time 0, so the spin and the 1.5 s fall run together; the
			// handler fires when the whole flow ends.
			flow.insert(0, GoKitTweenExtensions.positionTo(this.transform, 1.5f, position, false));
			flow.setOnCompleteHandler(onPositionTweenEnded);
			flow.play();
		}

		private void onPositionTweenEnded(AbstractGoTween tween)
		{
			// The amount is reported as soon as the coin lands, before the label animation starts.
			onDisplayWin?.Invoke(_amount);

			GoTweenFlow flow2 = new GoTweenFlow();

			// Moves the label 50 units up relative to where it is, over 1 s, while the fade runs
			// at the same time.
			GoTween textTween = GoKitTweenExtensions.positionTo(textObject.transform, 1.0f, new Vector3(0, 50), true);
			textTween.setOnCompleteHandler((AbstractGoTween tw) => {
				// Destruction is delayed 1 s after the 1 s text tween, so the coin object lives
				// about 2 s past landing.
				Destroy(this.gameObject, 1);
			});
			flow2.insert(0, textTween);

			flow2.insert(0, GoKitExtensions.Fade(textObject, 1.0f, 0));

			flow2.play();

			particles.Stop();
			textObject.gameObject.SetActive (true);
			sprite.SetActive(false);

		    SoundManager.sharedManager().playEffect(_audioClip);
		}
	}
}
