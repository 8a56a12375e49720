/*
 * Plays a one-off swap effect. A background star spins with no end while the tk2d texture on top
 * fades in and scales down; then both fade out on one timeline. The spin never finishes by itself,
 * so OnDestroy kills the tweens on the star's transform.
 */
using UnityEngine;

namespace MelriRia{
public class SymbolSwappingSingularAnimationScript : MonoBehaviour {

	public GameObject spiningStarBackground;
	public GameObject animatedTextureObject;

	public void startAnimation(){
		startSpiningStarAnimation ();

		startFadeAnimationForTextures ();

	}

	void startFadeAnimationForTextures(){


		var spritesRenderer = animatedTextureObject.GetComponent<tk2dSprite> ();

		var backGroundSpriteRenderer = spiningStarBackground.GetComponent<SpriteRenderer> ();


		//fade the GameItem animated texture + scale the textures
		var frontFade = spritesRenderer.Fade (0.3f, 1);
		var frontScaleUp = animatedTextureObject.transform.scaleTo (1.5f, new Vector3 (0.5f,0.5f,1f));

		var fadeClips = new GoTweenFlow ();

		//starts a fade for GameItem
		var frontFadeOut = spritesRenderer.Fade (0.5f, 0);
		//starts a fade for the background spinner
		var startBackGroundFade = backGroundSpriteRenderer.Fade (0.25f, 0);


		fadeClips.insert(0f, frontFade);
		fadeClips.insert(0f, frontScaleUp);

		// The texture fades out from 1 to 1.5 s and the background from 1.25 to 1.5 s. Both finish
		// together with the 1.5 s scale tween started at 0.
		fadeClips.insert(1f, frontFadeOut);
		fadeClips.insert (1.25f, startBackGroundFade);
		fadeClips.play();

	}

	void startSpiningStarAnimation(){

		var spinTweenConfig = new GoTweenConfig();
		var rotationProperty = new RotationTweenProperty( new Vector3( 0, 0, -360), true, true );

		spinTweenConfig.loopType = GoLoopType.Restart;
		spinTweenConfig.setIterations( -1 );

		spinTweenConfig.addTweenProperty( rotationProperty );

		var spinningStarTween = new GoTween( spiningStarBackground.transform, 20, spinTweenConfig, (tween) => { });
		Go.addTween(spinningStarTween);
	}

	void OnDestroy(){
		
		// Without this, the looping rotation tween would keep targeting the star's transform after
		// this object is gone.
		Go.killAllTweensWithTarget (spiningStarBackground.transform);
	}
}
}
