using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class WildExpandedAnimationControllerBase : MonoBehaviour
	{
		public virtual void RunExpandedWildsAnimation(List<WildExpandedSideExperienceSymbolData> list, Action callback) { throw new NotImplementedException(); }
		public virtual void SetMachineSettings(MachineSettings machineSettings) { throw new NotImplementedException(); }
		public virtual void destroyExpandedWildSymbols(int number) { throw new NotImplementedException(); }
		public virtual void resetAnimations() { throw new NotImplementedException(); }
	}
}
