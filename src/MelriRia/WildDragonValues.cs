using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildDragonValues
	{
		public float BuildupDisplayOdds;
		public bool DisableDuringStickyWilds;
		public float ExperienceDisplayOdds;
		public float FreeSpinExperienceDisplayOdds;
		public float FreeSpinSymbolReplaceOdds;
		public float SymbolReplaceOdds;

		public WildDragonValues(bool flag, float value, float value2, float value3, float value4, float value5) { throw new NotImplementedException(); }
	}
}
