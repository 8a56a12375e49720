using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IEntryPointsAnimator
	{
		bool ShouldAnimateOnScatterSpin { get; }

		void runScatterSpinAnimation();
	}
}
