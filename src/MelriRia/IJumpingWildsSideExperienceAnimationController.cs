using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IJumpingWildsSideExperienceAnimationController
	{
		IEnumerator PostSymbolsTransformedEvent(JumpingWildsSideExperienceWin jumpingWildsSideExperienceWin);
		IEnumerator SpinEndEvent(JumpingWildsSideExperienceWin jumpingWildsSideExperienceWin);
		IEnumerator SpinStartEvent(JumpingWildsSideExperienceWin jumpingWildsSideExperienceWin);
	}
}
