/*
 * Swaps the screen and reels backgrounds to free-spin artwork and back. Awake finds the
 * SpriteRenderers on children named ScreenBackground(Clone) and ScreenBackground(Clone)2 and keeps
 * their starting sprites, so it must run before ChangeBackground or RestoreBackground.
 */
using UnityEngine;

namespace MelriRia
{
	public class ThreeDragonsFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
	{
		public Sprite backgroundImageToPut;
		private Sprite backgroundImageThatWasThere;
		private SpriteRenderer backgroundRendered;

		public Sprite reelsBackgroundToPut;
		private Sprite reelsBackgroundThatWasThere;
		private SpriteRenderer reelsBackgroundRenderer;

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
		}

		public void RestoreBackground()
		{
			// Puts back the sprites captured in Awake, not whatever was showing when
			// ChangeBackground ran.
			this.backgroundRendered.sprite = this.backgroundImageThatWasThere;
			this.reelsBackgroundRenderer.sprite = this.reelsBackgroundThatWasThere;
		}
		#endregion
	}
}
