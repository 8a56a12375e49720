/*
 * Swaps the screen and reels backgrounds for free spins and adds falling snow. ChangeBackground
 * instantiates a new copy of the fallingSnow prefab and plays its ParticleSystem.
 * RestoreBackground puts back the sprites captured in Awake, stops those particles and destroys
 * that copy.
 */
using UnityEngine;

namespace MelriRia
{
	public class WolvesFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
	{
		public Sprite backgroundImageToPut;
		private Sprite backgroundImageThatWasThere;
		private SpriteRenderer backgroundRendered;

		public Sprite reelsBackgroundToPut;
		private Sprite reelsBackgroundThatWasThere;
		private SpriteRenderer reelsBackgroundRenderer;

		public GameObject fallingSnow;
		private GameObject fallingSnowInstance;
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

			// The field keeps only the latest instance, which is the one RestoreBackground stops.
			this.fallingSnowInstance = (GameObject)GameObject.Instantiate(this.fallingSnow);
			this.fallingSnowInstance.GetComponent<ParticleSystem>().Play();
		}
		public void RestoreBackground()
		{
			this.backgroundRendered.sprite = this.backgroundImageThatWasThere;
			this.reelsBackgroundRenderer.sprite = this.reelsBackgroundThatWasThere;

			// The field stays null until ChangeBackground has run, so an earlier restore only
			// resets the sprites.
			if(this.fallingSnowInstance != null)
			{
				this.fallingSnowInstance.GetComponent<ParticleSystem>().Stop();
				// The five-second delay leaves time for particles already emitted to play out
				// after Stop.
				GameObject.Destroy(this.fallingSnowInstance.gameObject, 5);
			}
		}
		#endregion
	}
}
