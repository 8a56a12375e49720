/*
 * Pops in or fades out the first tk2dSprite found under this object, using flows that run tweens
 * in parallel.
 */
using UnityEngine;

namespace MelriRia{
public class StickySymbolSideExperienceAdditionalGraphicsScript : MonoBehaviour {
	/// <summary>
	/// The sprite fades in and grows to 1.2 over 0.3 s. At 0.3 s it snaps back to 1 within 0.075 s,
	/// giving a short overshoot.
	/// </summary>
	public void startAnimation(){

		var spritesRenderer = this.GetComponentInChildren<tk2dSprite> ();

		var frontScaleUp = spritesRenderer.gameObject.transform.scaleTo (0.3f, new Vector3 (1.2f, 1.2f, 1.2f));
		var frontFadeIn = spritesRenderer.Fade (0.3f, 1);
		var frontScaleSmall = spritesRenderer.gameObject.transform.scaleTo (0.075f, new Vector3 (1f, 1f, 1f));

		var fadeClips = new GoTweenFlow ();

		fadeClips.insert(0f, frontScaleUp);
		fadeClips.insert(0f, frontFadeIn);
		fadeClips.insert(0.3f, frontScaleSmall);
		fadeClips.play();
	

	}

	/// <summary>
	/// The fade to transparent and the shrink to half size run together over 0.3 s. Only X and Y
	/// shrink; Z scale goes to 1.
	/// </summary>
	public void endAnimation(){
		
		var spritesRenderer = this.GetComponentInChildren<tk2dSprite> ();

		var frontFadeOut = spritesRenderer.Fade (0.3f, 0);
		var frontScaleDown = spritesRenderer.gameObject.transform.scaleTo (0.3f, new Vector3 (0.5f, 0.5f, 1f));
	
		var fadeSpining = new GoTweenFlow ();

		var fakefrontScaleDown = fadeSpining.insert(0f, frontScaleDown);
		var fakeFrontFadeOut = fadeSpining.insert(0f, frontFadeOut);

		fadeSpining.play ();
	}
}
}
