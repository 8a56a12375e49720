using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonusResult
	{
		public int bonusMultiplier;
		public int bonusScore;
		public long bonusWin;
	}
}
