using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the scene controller that animates expanded wilds (NudgingWildsAnimationController);
	/// ReelWildExpandedSideExperience finds it in the scene to clear a stopped reel's expanded
	/// wilds and to reset.
	/// </summary>
	public abstract class WildExpandedAnimationControllerBase : MonoBehaviour
	{
		public abstract void RunExpandedWildsAnimation(List<WildExpandedSideExperienceSymbolData> symbolsList, Action onCompletion);
		public abstract void SetMachineSettings(MachineSettings machineSettings);
		public abstract void destroyExpandedWildSymbols(int reelIndex);
		public abstract void resetAnimations();
	}
}
