using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonusScoreGenerator
	{
		public BonusScoreGenerator(int number, int number2, int number3) { throw new NotImplementedException(); }

		public int GenerateBonusScore() { throw new NotImplementedException(); }
	}
}
