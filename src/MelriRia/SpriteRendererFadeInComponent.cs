/*
 * Fades this object's SpriteRenderer to alphaToFadeTo over durationOfFade seconds as soon as it
 * starts.
 */
using UnityEngine;

namespace MelriRia{
public class SpriteRendererFadeInComponent : MonoBehaviour {

	public float alphaToFadeTo ;
	public float durationOfFade ;

	private SpriteRenderer SpriteFadeIn;  

	void Awake(){

		SpriteFadeIn = this.GetComponent<SpriteRenderer>();
	}

	void Start(){

		var FadeInSprite = SpriteFadeIn.Fade(durationOfFade, alphaToFadeTo);

		Go.addTween (FadeInSprite);
	}

}
}
