using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The fire trail of the select-const-reel side bar: a line drawn along points, with the
	/// particle system that SelectConstReelByItemSideExperienceAnimationController stops when the
	/// trail is cut short.
	/// </summary>
	public class AnimatedLineDrawer : MonoBehaviour
	{
		public ParticleSystem builtInParticleSystem;
	}
}
