using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ConsecutiveWinsSideExperienceConfiguration
	{
		public bool hasConsecutiveWinsSideExperience;
		public List<ConsecutiveWinsSymbols> symbolsList;
		public int target;
		public string wildPathSpecialSymbol;
	}
}
