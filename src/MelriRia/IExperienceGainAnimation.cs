using System;

namespace MelriRia
{
	/// <summary>
	/// The animation of the experience a spin gains (StarsExperienceGainAnimation); it calls back when
	/// it ends.
	/// </summary>
	public interface IExperienceGainAnimation
	{
		void ShowExperienceGainAnimation(float percentCompleted, Action onComplete);
	}
}
