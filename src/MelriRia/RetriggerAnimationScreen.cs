/*
 * Plays a short retrigger effect that shows the free spins awarded. Consturct instantiates the
 * machine's prefab, and Create places it on the parent. Depending on the inspector flags, Create
 * starts a rise-and-grow tween, a scale-in-then-fade chain, or both, and each animation destroys
 * the object when it completes.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
public class RetriggerAnimationScreen : MonoBehaviour {

	public TextMeshPro m_FreeSpins;

	public float FADE_OUT_DURATION = 1.5f;
	public float MAX_SCALE;
	public float ANIMATION_DURATION;
	public float m_YOffset;
	
	public bool ScaleIn;
	
	public bool tweenUp = true;
	
	private SpriteRenderer m_spriteRenderer;
	
	public static void Consturct(int freeSpins, GameObject parent, string machineTag)
	{
		GameObject prefab = ResourceManager.sharedManager.LoadPrefab("RetriggerAnimationScreen", machineTag);
		GameObject retriggerAnimation = Instantiate(prefab) as GameObject;

		RetriggerAnimationScreen retri = retriggerAnimation.GetComponent<RetriggerAnimationScreen>();
		
        retri.Create(parent);

		if (retri != null)
		{
            if (retri.m_FreeSpins != null)
            {
                // For example 5 free spins shows "+5".
                retri.m_FreeSpins.text = "+" + freeSpins;
            }
		}
    }
	

    public void Create(GameObject parent)
    {
		m_spriteRenderer = GetComponent<SpriteRenderer>();
		if (tweenUp)
		{
			transform.position = parent.gameObject.transform.position;
			tweenToUp();
		}
		if (ScaleIn)
        {
            ScaleInTween();
        }
		
		// Reparenting happens after positioning, so the effect starts at the parent's world
		// position.
		transform.parent = parent.gameObject.transform;
    }

    private void tweenToUp()
    {
		Vector3 targetLocation = new Vector3(transform.position.x, transform.position.y + m_YOffset, transform.position.z );
		PositionTweenProperty PosTween =  new PositionTweenProperty(targetLocation, false, false);
		PosTween.setEaseType(GoEaseType.ExpoOut);
		
        ScaleTweenProperty scaleTween = new ScaleTweenProperty(new Vector3(MAX_SCALE,MAX_SCALE,1.0f), false);
        
        // The text fade runs apart from the movement tween, and the object is destroyed when the
        // movement ends; with ANIMATION_DURATION 1 and the default 1.5 s fade, the text is still
        // mid-fade when destroyed.
        GoTween fadeOut = m_FreeSpins.Fade(FADE_OUT_DURATION, 0f);
        fadeOut.easeType = GoEaseType.ExpoIn;
		
		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(PosTween);
		config.addTweenProperty(scaleTween);
		
		GoTween Animatingtween = new GoTween(transform, ANIMATION_DURATION, config);
		
		Go.addTween(Animatingtween);
		Go.addTween(fadeOut);

        Animatingtween.setOnCompleteHandler((AbstractGoTween tween2) =>
                {
                    Destroy(this.gameObject);
                });

    }

    private void ScaleInTween()
    {
        if (m_spriteRenderer != null)
        {
            GoTweenChain tweenChain = new GoTweenChain();
            // Scale starts at zero, and the chain plays the grow and then the sprite fade in
            // sequence. If tweenUp is also set, whichever completion handler fires first destroys
            // the object.
            transform.localScale = Vector3.zero;
            GoTween scaleTween = m_spriteRenderer.transform.scaleTo(ANIMATION_DURATION, MAX_SCALE);
            scaleTween.easeType = GoEaseType.ExpoOut;
            tweenChain.append(scaleTween);
            GoTween fadeOut = m_spriteRenderer.Fade(FADE_OUT_DURATION, 0f);
            GoTweenChain chain = tweenChain.append(fadeOut);

            tweenChain.setOnCompleteHandler((AbstractGoTween tween2) =>
            {
                Destroy(this.gameObject);
            });

            tweenChain.play();
        }
    }
}
}
