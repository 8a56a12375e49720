/*
 * Plays volcano-scene effects on request. Birds, smoke, eruption and meteors come from particle
 * systems found in Awake, and ground shakes from a shake tween on the background. play maps each
 * AnimationType to one effect; NONE stops the four particle systems but leaves any shake running.
 * Start builds a big shake and completes it at once, so m_groundShakingTween already holds a tween
 * when a later shake calls complete on it.
 */
using UnityEngine;

public class VolcanoAnimationController : MonoBehaviour
{
	/// <summary>
	/// Shake length in seconds: a big shake lasts 5 and a small one 5 / 2f = 2.5.
	/// </summary>
	public const int EARTHQUAKE_DURATION = 5;

	public enum AnimationType
	{
		BIRDS,
		SHAKE_BIG,
		SHAKE_SMALL,
		SMOKE,
		ERUPTION,
		METEORS,
		NONE,
	}
	public AudioClip m_EurptionSound;
	public AudioClip m_MeteorsSound;



	private ParticleSystem m_EruptionParticleSystem, m_BlackSmokeParticleSystem, m_MeteorsParticleSystem, m_BirdsParticleSystem;
	private GoTween m_groundShakingTween;

	public GameObject m_BackgroundObject, m_BlackSmokeObject, m_EruptionObject, m_Meteors, m_Birds;
	// Use this for initialization
	void Awake()
	{
		m_BlackSmokeParticleSystem = m_BlackSmokeObject.GetComponent<ParticleSystem>();
		m_EruptionParticleSystem = m_EruptionObject.GetComponent<ParticleSystem>();
		m_MeteorsParticleSystem = m_Meteors.GetComponent<ParticleSystem>();
		m_BirdsParticleSystem = m_Birds.GetComponent<ParticleSystem>();
	}

	void Start()
	{
		m_groundShakingTween = m_BackgroundObject.transform.shake(EARTHQUAKE_DURATION, new Vector3(5, 10, 0), GoShakeType.Position);
		m_groundShakingTween.complete();
	}

	public void play(AnimationType type)
	{
		switch (type)
		{
			case AnimationType.BIRDS:
				playBirds();
				break;
			case AnimationType.METEORS:
				playMeteors();
				break;
			case AnimationType.SHAKE_SMALL:
				playShakeSmall();
				break;
			case AnimationType.SHAKE_BIG:
				playShakeBig();
				break;
			case AnimationType.SMOKE:
				playSmoke();
				break;
			case AnimationType.ERUPTION:
				playEruption();
				break;
			case AnimationType.NONE:
				playNone();
				break;
		}
	}

	void playBirds()
	{
		m_BirdsParticleSystem.Play();
	}

	void playMeteors()
	{
		m_MeteorsParticleSystem.Play();
	}

	void playNone()
	{
		m_BirdsParticleSystem.Stop();
		m_EruptionParticleSystem.Stop();
		m_BlackSmokeParticleSystem.Stop();
		m_MeteorsParticleSystem.Stop();
	}

	void Update()
	{

	}

	void playSmoke()
	{
		m_BlackSmokeParticleSystem.Play();
	}

	void playShakeSmall()
	{
		// The running shake is completed before the new one replaces it, so the old shake does not
		// keep moving the background alongside the new one.
		m_groundShakingTween.complete();
		// Small shake: 2.5 s with amplitude (5, 5, 0). The big shake runs 5 s with (10, 10, 0).
		m_groundShakingTween = m_BackgroundObject.transform.shake(EARTHQUAKE_DURATION / 2f, new Vector3(5, 5, 0), GoShakeType.Position);
		m_groundShakingTween.play();
	}

	void playShakeBig()
	{
		m_groundShakingTween.complete();
		m_groundShakingTween = m_BackgroundObject.transform.shake(EARTHQUAKE_DURATION, new Vector3(10, 10, 0), GoShakeType.Position);
		m_groundShakingTween.play();
	}

	void playEruption()
	{
		m_EruptionParticleSystem.Play();
	}


	public void onAnimationComplete(AnimationType type)
	{
	}

}
