/*
 * Holds the star sprite and particle system references for editor assignment.
 */
using UnityEngine;

namespace MelriRia {

public class ExperienceGainStar : MonoBehaviour {
	public SpriteRenderer starSprite;
	public ParticleSystem particleSystem;
}

}
