/*
 * A controller that animates nothing: it ignores the settings and the spin start, and at spin end
 * it calls the completion at once if one is given.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class WildMultiplierClassicRetroAnimationController : MonoBehaviour, IWildMultiplierSideExperienceAnimationController
	{
		public void SetMachineSettings(MachineSettings settings)
		{
		}

		public void OnSpinEndEvent(WildMultiplierSideExperienceWin win, Action onComplete)
		{
			if (onComplete != null)
				onComplete();
		}

		public void OnSpinStartEvent()
		{
		}
	}
}
