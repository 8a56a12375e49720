using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonusResultsGeneratorFactory
	{
		public enum BonusResultsGeneratorType
		{
			LimitedLength
		}

		public static object GetResultsGenerator(BonusResultsGeneratorType bonusResultsGeneratorType) { throw new NotImplementedException(); }
	}
}
