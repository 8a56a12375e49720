/*
 * Cross-fades a wild symbol from its starting sprite to its finished sprite, then reveals a
 * multiplier and stops the blizzard particles. Awake clears the alpha of the finish and multiplier
 * renderers so that Start can fade them in. The starting sprite fades out over 1.5 s while the
 * finish sprite fades in over 1 s. The multiplier fade is queued only when the starting fade
 * completes, and its completion stops the particle system.
 */
using UnityEngine;

namespace MelriRia{
public class PandaChristmasWildScript : MonoBehaviour {

	public GameObject startingSprite;
	public GameObject finishSprite;
	public GameObject multiplierSprite;
	public GameObject blizzardParticle;


	private SpriteRenderer startingSpriteRenderer;
	private SpriteRenderer finishSpriteRenderer;
	private SpriteRenderer multiplierSpriteRenderer;

	void Awake(){

		startingSpriteRenderer = startingSprite.gameObject.GetComponent<SpriteRenderer> ();
		finishSpriteRenderer = finishSprite.GetComponent<SpriteRenderer> ();
		multiplierSpriteRenderer = multiplierSprite.GetComponent<SpriteRenderer> ();

		// Only alpha is cleared and each renderer's tint is kept, so the later fades to alpha 1
		// bring back the original colour.
		finishSpriteRenderer.color = new Color (finishSpriteRenderer.color.r, finishSpriteRenderer.color.g, finishSpriteRenderer.color.b, 0f);
		multiplierSpriteRenderer.color = new Color (multiplierSpriteRenderer.color.r, multiplierSpriteRenderer.color.g, multiplierSpriteRenderer.color.b, 0f);


	}

    void Start() {
        finishSprite.gameObject.SetActive(true);

        var fadeStartingSprite = startingSpriteRenderer.Fade (1.5f, 0f); 
        var fadeFinalSprite = finishSpriteRenderer.Fade (1f, 1f); 
        var fadeMultiplierSprite = multiplierSpriteRenderer.Fade (0.5f, 1f); 
    
        // stop particles once they are done
        fadeStartingSprite.setOnCompleteHandler ((tween)=>{ Go.addTween(fadeMultiplierSprite);} );
        // The multiplier fade runs from 1.5 s to 2 s, so the particles stop about 2 s after Start.
        fadeMultiplierSprite.setOnCompleteHandler( (tween) => { blizzardParticle.GetComponent<ParticleSystem>().Stop();} );

        Go.addTween (fadeStartingSprite);
        Go.addTween (fadeFinalSprite);

    }
}
}
