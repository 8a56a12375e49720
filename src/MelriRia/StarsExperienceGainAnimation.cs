using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows a spin's experience gain as stars flying from the spin button to the level star, for
	/// machines with the experience-gain effect (Machine). One star flies, and one more for each fifth
	/// of a level the spin gains, at most five.
	/// </summary>
	public class StarsExperienceGainAnimation : IExperienceGainAnimation
	{
		private const int MAX_STARS = 5;
		private const float FLIGHT_DURATION = 0.75f;
		private const float STAR_INTERVAL = 0.1f;

		private readonly Vector3 spinButtonPosition;
		private readonly Transform levelStarTransform;
		private readonly string starName;

		public StarsExperienceGainAnimation(Vector3 spinButtonPosition, Transform levelStarTransform, string machineTag)
		{
			this.spinButtonPosition = spinButtonPosition;
			this.levelStarTransform = levelStarTransform;
			starName = machineTag + "ExperienceStar";
		}

		/// <summary>
		/// onComplete runs when the last star reaches the level star.
		/// </summary>
		public void ShowExperienceGainAnimation(float percentCompleted, Action onComplete)
		{
			int stars = Mathf.Clamp(1 + (int)(percentCompleted * MAX_STARS), 1, MAX_STARS);
			for (int i = 0; i < stars; i++)
			{
				GameObject star = new GameObject(starName);
				star.AddComponent<tk2dSprite>();
				star.transform.position = spinButtonPosition;
				bool isLast = i == stars - 1;
				GoTweenConfig config = new GoTweenConfig().position(levelStarTransform.position).setDelay(i * STAR_INTERVAL);
				Go.addTween(new GoTween(star.transform, FLIGHT_DURATION, config, tween =>
				{
					UnityEngine.Object.Destroy(star);
					if (isLast)
						onComplete();
				}));
			}
		}
	}
}
