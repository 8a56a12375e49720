using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows a spin's experience gain as stars flying from the spin button to the level star, for
	/// machines with the experience-gain effect (Machine).
	/// </summary>
	public class StarsExperienceGainAnimation : IExperienceGainAnimation
	{
		public StarsExperienceGainAnimation(Vector3 spinButtonPosition, Transform levelStarTransform, string machineTag) { throw new NotImplementedException(); }

		public void ShowExperienceGainAnimation(float percentCompleted, Action onComplete) { throw new NotImplementedException(); }
	}
}
