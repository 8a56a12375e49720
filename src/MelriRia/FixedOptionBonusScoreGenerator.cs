using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FixedOptionBonusScoreGenerator
	{
		public FixedOptionBonusScoreGenerator(FixedOptionBonusType fixedOptionBonusType) { throw new NotImplementedException(); }

		public int GenerateBonusScore() { throw new NotImplementedException(); }
	}
}
