using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IChallengeSymbolData : ISideExperienceSymbolData
	{
		Symbol Symbol { get; set; }
	}
}
