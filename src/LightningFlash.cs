/*
 * Plays a one-shot lightning effect. It may mirror itself horizontally, hides its beam and
 * animation children after animationTime, and destroys the whole object once the particle system's
 * duration has passed.
 */
using UnityEngine;
using System.Collections;

public class LightningFlash : MonoBehaviour 
{
	public GameObject lightningBeam;
	public GameObject lightningAnimation;
	public float animationTime;

	public ParticleSystem lightningParticle;
	public float lightningTime;

	void Start()
	{
        // With integer arguments Range excludes the upper bound, so this is a 50/50 choice between
        // 0 and 1.
        bool randomScale = Random.Range(0, 2) == 1;

        if (randomScale)
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }

		StartCoroutine(removeBeamAndAnimation());
		lightningParticle.Play();
		Destroy(gameObject, lightningParticle.duration);
	}

	IEnumerator removeBeamAndAnimation()
	{
		yield return new WaitForSeconds(animationTime);

		lightningBeam.SetActive(false);
		lightningAnimation.SetActive(false);
	}
}
