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
		public virtual void RunExpandedWildsAnimation(List<WildExpandedSideExperienceSymbolData> symbolsList, Action onCompletion) { throw new NotImplementedException(); }
		public virtual void SetMachineSettings(MachineSettings machineSettings) { throw new NotImplementedException(); }
		public virtual void destroyExpandedWildSymbols(int reelIndex) { throw new NotImplementedException(); }
		public virtual void resetAnimations() { throw new NotImplementedException(); }
	}
}
