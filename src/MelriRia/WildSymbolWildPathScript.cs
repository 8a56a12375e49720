/*
 * Swells the wild glow and shrinks it back, then swaps the explosion object for the wild symbol.
 * It then fades the glow out, all in one chained sequence.
 */
using UnityEngine;


namespace MelriRia{
public class WildSymbolWildPathScript : MonoBehaviour {

	public GameObject wildGlow;
	public GameObject wildSymbol;
	public GameObject glowExplosionObject;

	private SpriteRenderer wildGlowSpriteRenderer;

	void Awake(){

		wildGlowSpriteRenderer = wildGlow.GetComponent<SpriteRenderer> ();

	}

	public void startWildAnimation(){


		var wildBigTransform = new GoTweenChain();
		var wildGlowLargeScale = wildGlow.transform.scaleTo (0.4f, new Vector3 (1.2f, 1.2f, 1f));

		var wildGlowSmallScale = wildGlow.transform.scaleTo (0.1f, new Vector3 (1f, 1f, 1f));
		var wildFadeOut = wildGlowSpriteRenderer.Fade (1, 0);
		// This runs at 0.5 s, after the grow (0.4 s) and the shrink (0.1 s). The 1 s glow fade
		// follows and ends at 1.5 s.
		wildGlowSmallScale.setOnCompleteHandler ((tween)=>
			{
				glowExplosionObject.SetActive(false);
				wildSymbol.SetActive(true);
			});

		var wildBigTransform01 = wildBigTransform.append(wildGlowLargeScale);
		var wildBigTransform02 = wildBigTransform.append (wildGlowSmallScale);
		var wildFadeOut01 = wildBigTransform.append (wildFadeOut);
		wildBigTransform.play();
	}
}
}
