using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LimitedLengthBonusResultsGenerator
	{
		public int MinimumLengthStrip;
		public bool isMinLengthStripRequest;

		public List<BonusResultEntry> GenerateBonusResults(int number, int number2, int number3) { throw new NotImplementedException(); }
	}
}
